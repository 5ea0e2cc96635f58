/*
 * Wraps a list of Packages rows in ROW_DATA, null until it is assigned.
 */
using System.Collections.Generic;
namespace NRIApp.Roommates.Features.Post.Models
{
    public class Packagelist
    {
        public List<Packages> ROW_DATA { get; set; }
    }
}
