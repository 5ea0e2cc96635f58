/*
 * Wraps a list of Location rows in ROW_DATA, which stays null until assigned.
 */
using System.Collections.Generic;

namespace NRIApp.Roommates.Features.Post.Models
{
    public class LocationRowData
    {
        public List<Location> ROW_DATA { get; set; }
    }
}
