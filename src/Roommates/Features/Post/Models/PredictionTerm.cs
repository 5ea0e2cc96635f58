/*
 * Pairs an integer Offset, default zero, with a string Value, default null.
 */
namespace NRIApp.Roommates.Features.Post.Models
{
    public class PredictionTerm
    {    
        public int Offset { get; set; }      
        public string Value { get; set; }
    }
}
