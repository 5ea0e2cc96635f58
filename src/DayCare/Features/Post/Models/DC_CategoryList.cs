using System.Collections.Generic;

namespace NRIApp.DayCare.Features.Post.Models
{
    /// <summary>A daycare category (center, home daycare, nanny) and its care types.</summary>
    public class DC_CategoryList
    {
        public string categoryid { get; set; }
        public string categoryname { get; set; }
        public List<string> types { get; set; }
    }
}
