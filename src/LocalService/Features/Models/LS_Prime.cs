using System.Collections.Generic;
using NRIApp.Helpers;

namespace NRIApp.LocalService.Features.Models
{
    /// <summary>The listing a prime package is bought for.</summary>
    public class LS_PRIME_BY_GUID_DATA
    {
        public string adid { get; set; }
        public string title { get; set; }
    }

    /// <summary>A prime package: its name, amount and what it gives; StateIcon marks the chosen one.</summary>
    public class SELECTED_PACKAGE : BaseViewModel
    {
        private string _stateicon = "CheckedGray.png";

        public string packageid { get; set; }
        public string Name { get; set; }
        public decimal amount { get; set; }
        public List<LS_PackageFeature> descriptions { get; set; }
        public string StateIcon { get => _stateicon; set => SetProperty(ref _stateicon, value); }
    }

    public class LS_PackageFeature
    {
        public string Desc { get; set; }
    }

    /// <summary>A prime package's payment for a listing, and the gateway's answer.</summary>
    public class LS_PrimePayment
    {
        public string adid { get; set; }
        public string packageid { get; set; }
        public string userid { get; set; }
        public bool paid { get; set; }
        public string message { get; set; }
    }
}
