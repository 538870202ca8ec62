/*
 * Client for bank transfer vouchers that lists, reads, creates, updates and posts them through
 * HttpClientHelper. It caches the count object fetched once from the server. CreateVoucher keeps
 * that cached object in step, so later count reads skip the request.
 */
using EldeLin.Blazor.Shared.helper;
using EldeLin.Blazor.Shared.RequestDto;
using EldeLin.Blazor.Shared.ResponseDto;
using EldeLin.Blazor.Shared.ViewModels.Accounting;
using EldeLin.Blazor.Shared.ViewModels.ResponseDtos;
using System;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Services.AccountingServices
{
    public class BankTransfersService
    {
        private readonly HttpClientHelper httpClientHelper;
        /// <summary>
        /// Null until GetBankTransfersCount loads it; being public, setting it back to null makes
        /// the next read refetch.
        /// </summary>
        public ListCount BankTransfersCount { get; set; } = default;
        public BankTransfersService(HttpClientHelper httpClientHelper)
        {
            this.httpClientHelper = httpClientHelper;
        }
        public async Task<ListCount> GetBankTransfersCount()
        {
            if (BankTransfersCount is null)
            {
                BankTransfersCount = await httpClientHelper.Get<ListCount>($"api/BankTransfers/Count");
            }
            return BankTransfersCount;
        }

        public async Task<PagedList<BankTransferView>> GetVoucherHeaders(PaginationParams Params)
        {
            // A null search becomes an empty SearchString, and the text is escaped so characters
            // such as & or spaces can't split the query.
            return await httpClientHelper.Get<PagedList<BankTransferView>>($"api/BankTransfers?SearchString={Uri.EscapeDataString(Params.SearchString ?? string.Empty)}&PageNumber={Params.PageNumber}&PageSize={Params.PageSize}");
        }
        public async Task<BankTransferHeaderView> GetVoucherHeader(int Id)
        {
            return await httpClientHelper.Get<BankTransferHeaderView>($"api/BankTransfers/{Id}");
        }
        /// <summary>
        /// A call like GetVoucherHeader(5) resolves to the other overload, so IsPrint must be
        /// passed to reach this one; a null IsPrint sends an empty IsPrint value.
        /// </summary>
        public async Task<string> GetVoucherHeader(int Id, bool? IsPrint = false)
        {
            return await httpClientHelper.Get<string>($"api/BankTransfers/{Id}?IsPrint={IsPrint}");
        }
        public async Task<BankTransferHeaderView> CreateVoucher(BankTransferHeaderView BankTransfersHeader)
        {
            var Header = await httpClientHelper.Add<BankTransferHeaderView, BankTransferHeaderView>($"api/BankTransfers", BankTransfersHeader);
            // Only a loaded cache is updated: count goes up by one and the new Id joins ints, so a
            // count of 4 becomes 5 without a request.
            if (BankTransfersCount is not null)
            {
                BankTransfersCount.count++;
                BankTransfersCount.ints.Add(Header.Id);
            }
            return Header;
        }
        public async Task<BankTransferHeaderView> UpdateVoucher(BankTransferHeaderView BankTransfersHeader)
        {
            // Updating and posting leave the cached count as it is.
            return await httpClientHelper.Update<BankTransferHeaderView, BankTransferHeaderView>("api/BankTransfers", BankTransfersHeader);
        }
        public async Task<BankTransferHeaderView> PostVoucher(int Id)
        {
            return await httpClientHelper.Update<BankTransferHeaderView>($"api/BankTransfers/Post/{Id}");
        }
    }
}
