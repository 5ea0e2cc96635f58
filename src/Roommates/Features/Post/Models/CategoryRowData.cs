/*
 * Wraps a list of CategoryList items in ROW_DATA, null until assigned.
 */
using System.Collections.Generic;
namespace NRIApp.Roommates.Features.Post.Models
{
    public class CategoryRowData
    {
        public List<CategoryList> ROW_DATA { get; set; }
    }
}
