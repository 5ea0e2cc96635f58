using System.Threading.Tasks;
using NRIApp.DayCare.Features.Post.Models;
using Refit;

namespace NRIApp.DayCare.Features.Post.Interface
{
    public interface IDCpackage
    {
        /// <summary>The package (name, validity, amount) for an ad of a category in a city.</summary>
        [Get("/daycare/package")]
        Task<DCpackage> getdcpackage(string businessid, string supercategoryid, string primarycategoryid, string secondarycategoryid, string tertiarycategoryid, string newcityurl, string userpid, string usertype);
    }
}
