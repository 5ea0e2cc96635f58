/*
 * Wraps a list of AgentDetails_Data rows in one ROW_DATA property, null until assigned.
 */
using System.Collections.Generic;
namespace NRIApp.Roommates.Features.Post.Models
{
    public class AgentDetails
    {
        public List<AgentDetails_Data> ROW_DATA { get; set; }
    }
}
