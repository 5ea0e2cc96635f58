/*
 * Wraps a list of PostFirst_Result_Data rows in ROW_DATA, null until assigned.
 */
using System.Collections.Generic;

namespace NRIApp.Roommates.Features.Post.Models
{
    public class PostFirst_Result
    {
        public List<PostFirst_Result_Data> ROW_DATA { get; set; }
    }
}
