/*
 * Pairs two integers, Length and Offset, both of which default to zero.
 */
namespace NRIApp.Roommates.Features.Post.Models
{
    public class PredictionMatchedSubstring
    {    
        public int Length { get; set; }     
        public int Offset { get; set; }      
    }
}
