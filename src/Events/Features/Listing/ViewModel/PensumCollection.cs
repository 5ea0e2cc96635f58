/*
 * Holds fixed lists for a picker page to bind. It has two rows that carry only a name, and one row
 * with two choices whose SelectedType starts at 0.
 */
using System.Collections.Generic;

namespace NRIApp.Events.Features.Listing.ViewModel
{
    /// <summary>The sample data of dynamicpicker, a sample page that nothing opens.</summary>
    public class PensumCollection
    {
        public class Named
        {
            public string name { get; set; }
            public int SelectedType { get; set; }
            public IList<string> PensumTypes { get; set; }
        }

        public IList<Named> Monkeys { get; } = new List<Named> { new Named { name = "Baboon" }, new Named { name = "Capuchin" } };
        public IList<Named> Items { get; } = new List<Named> { new Named { name = "Pensum", PensumTypes = new List<string> { "Daily", "Weekly" } } };
    }
}
