using System.Collections.Generic;
using System.Threading.Tasks;
using NRIApp.LocalService.Features.Models;
using Refit;

namespace NRIApp.LocalService.Features.Services
{
    public interface ILocalServiceApi
    {
        [Get("/localservice/categories")]
        Task<List<LS_Category>> GetCategories();
    }
}
