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

        /// <summary>One page of the businesses under the tags (comma separated) in a city.</summary>
        [Get("/localservice/listing")]
        Task<LS_Listing_Result> GetListing(string tagids, string cityurl, int page, string sort, bool opennow, int minmiles, int maxmiles);

        /// <summary>The service types of a category (or of the category of a service type).</summary>
        [Get("/localservice/servicetypes")]
        Task<List<LS_Leaftype>> GetServiceTypes(string tagid);

        /// <summary>Categories and service types whose name holds the keyword.</summary>
        [Get("/localservice/search")]
        Task<List<LS_Category>> Search(string keyword);

        [Get("/localservice/business/{bizid}")]
        Task<LS_Business_Detail> GetBusiness(string bizid);

        /// <summary>The owner's claim of a business; refused (409) when it is claimed already.</summary>
        [Post("/localservice/business/{bizid}/claim")]
        Task Claim(string bizid, [Body] LS_Contact owner);

        [Post("/localservice/business/{bizid}/messages")]
        Task SendMessage(string bizid, [Body] LS_Contact message);

        /// <summary>A photo, video or audio file of the business (kind "photo", "video" or "audio").</summary>
        [Multipart]
        [Post("/localservice/business/{bizid}/media")]
        Task UploadMedia(string bizid, string kind, [AliasAs("file")] StreamPart file);

        /// <summary>Keeps an enquiry (LS_RESP_FORM or LS_LEAD_FORM) pending and sends a code to its mobile.</summary>
        [Post("/localservice/leads")]
        Task<LS_Lead_Code> RequestLead([Body] object form);

        /// <summary>Sends the pending enquiry when the code is right; refused (400) otherwise.</summary>
        [Post("/localservice/leads/{pinno}/verify")]
        Task VerifyLead(string pinno, [Body] LS_Lead_Code code);

        [Post("/localservice/leads/{pinno}/resend")]
        Task ResendCode(string pinno);

        /// <summary>Sends a new code to another mobile.</summary>
        [Post("/localservice/leads/{pinno}/mobile")]
        Task ChangeMobile(string pinno, [Body] LS_Lead_Code mobile);

        [Get("/localservice/classes/{classid}")]
        Task<LS_Online_Class> GetClass(string classid);

        [Get("/localservice/classes/{classid}/doubts")]
        Task<LS_Doubts_Result> GetDoubts(string classid, int page);

        /// <summary>The amounts of a batch's checkout less a referral code's discount; an unknown code is refused (400), a full batch too (409).</summary>
        [Get("/localservice/checkout")]
        Task<LS_Checkout> GetCheckout(string classid, string timingid, string code);

        /// <summary>Places the order and asks the payment gateway to charge it.</summary>
        [Post("/localservice/orders")]
        Task<LS_Order> PlaceOrder([Body] LS_Order order);

        /// <summary>A like (entry 0) or its withdrawal (1) of a marketplace product by a user.</summary>
        [Post("/localservice/marketplace/{id}/like")]
        Task LikeProduct(long id, long uid, int entry);

        /// <summary>The prime packages a listing may be given.</summary>
        [Get("/localservice/primepackages")]
        Task<List<SELECTED_PACKAGE>> GetPrimePackages(string adid);

        /// <summary>Asks the payment gateway to charge a prime package of a listing.</summary>
        [Post("/localservice/primepackages/pay")]
        Task<LS_PrimePayment> PayPrimePackage([Body] LS_PrimePayment payment);
    }
}
