/*
 * Wraps a list of LCF_Result_Data rows in ROW_DATA, null until assigned.
 */
using System.Collections.Generic;
using Plugin.FilePicker.Abstractions;

namespace NRIApp.Roommates.Features.Post.Models
{
    public class LCF_Result
    {
        public List<LCF_Result_Data> ROW_DATA { get; set; }
    }
}
