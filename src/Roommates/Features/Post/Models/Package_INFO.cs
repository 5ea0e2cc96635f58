/*
 * Wraps a list of Packages_INFO_DATA rows in ROW_DATA, null until assigned.
 */
using System.Collections.Generic;
namespace NRIApp.Roommates.Features.Post.Models
{
    public class Package_INFO
    {
        public List<Packages_INFO_DATA> ROW_DATA { get; set; }
    }
}
