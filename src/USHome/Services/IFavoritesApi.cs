/*
 * Refit interface that fetches a user's favorites grouped, and deletes one by group and item id.
 */
using System.Threading.Tasks;
using NRIApp.USHome.Models;
using Refit;

namespace NRIApp.USHome.Services
{
    public interface IFavoritesApi
    {
        [Get("/favorites")]
        Task<FavoriteGroups> GetFavorites(string userpid);

        /// <summary>
        /// userpid is not in the route template, so Refit sends it as a query parameter.
        /// </summary>
        [Delete("/favorites/{group}/{itemid}")]
        Task Remove(string group, string itemid, string userpid);
    }
}
