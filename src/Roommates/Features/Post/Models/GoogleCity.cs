/*
 * Holds a list of Predictions objects, which stays null until it is assigned.
 */
using System.Collections.Generic;

namespace NRIApp.Roommates.Features.Post.Models
{
    public class Googlecity
    {    
        public List<Predictions> Predictions { get; set; }
    }
}
