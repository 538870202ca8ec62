/*
 * Declares data access for point-of-sale profiles, their policies and payment types, with a
 * separate SaveChanges call.
 */
using EldeLin.Domain.AccountingQuavoto.Setup;
using EldeLin.Domain.POSQuavoto.Profiles;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace EldeLin.Application.POSQuavoto.RepositoryContracts
{
    public interface IPosProfileRepository
    {
        Task AddNewPolicy(string PolicyName, string ForeignPolicyName);
        Task<PosProfile> CreateProfile(short LocationId);
        Task<PosProfile> GetUserShitfPosProfile(int UserId, bool IncludePolicies = true);

        Task<PosProfile> GetProfile(short LocationId, bool IncludePolicies = true);
        /// <summary>
        /// Returning IQueryable lets callers add filters or projections that are composed before
        /// the query runs.
        /// </summary>
        IQueryable<PosProfile> GetProfileQuerable(short LocationId);
        Task<PosPaymentType> AddPaymentType(string PaymentTypeName);
        /// <summary>
        /// One overload filters payment types by location and the other takes no arguments.
        /// </summary>
        Task<IEnumerable<PosPaymentType>> GetAllPaymentTypes(int LocationId);
        Task<IEnumerable<PosPaymentType>> GetAllPaymentTypes();
        Task SaveChanges();
    }
}
