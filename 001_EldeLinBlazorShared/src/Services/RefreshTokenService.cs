/*
 * Decides whether the stored JWT is close enough to expiry to be renewed. It reads the token from
 * browser local storage, parses its claims and calls SharedAuthService.Refresh when two minutes or
 * less remain. The returned string is the refresh result, or an empty string when no renewal was
 * needed.
 */
using Blazored.LocalStorage;
using EldeLin.Blazor.Shared.AuthProvider;
using EldeLin.Blazor.Shared.helper;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace EldeLin.Blazor.Shared.Services
{
	public class RefreshTokenService
	{
		private readonly SharedAuthService _authService;
		private readonly ILocalStorageService localStorage;

		public RefreshTokenService(SharedAuthService authService, ILocalStorageService localStorage)
		{
			_authService = authService;
			this.localStorage = localStorage;
		}

		public async Task<string> TryRefreshToken()
		{
			try
			{
				var token = await localStorage.GetItemAsync<string>("token");
				var cuttentClaims = JwtParser.ParseClaimsFromJwt(token!);
				// First throws when the token has no exp claim. The exp value holds Unix seconds,
				// which the next lines convert for comparison.
				var cuttentClaimsExpiryTime = cuttentClaims.First(c => c.Type.Equals("exp")).Value;

				var timeUTC = DateTime.UtcNow; // get time in UTC
				var claimsExpiryTimeUTC = DateTimeOffset.FromUnixTimeSeconds(Convert.ToInt64(cuttentClaimsExpiryTime)); // turn epoch time to UTC
																														// compare UTC difference
				var timeDiff = claimsExpiryTimeUTC - timeUTC;
				//if current claims expire in 2 min then refresh
				if (timeDiff.TotalMinutes <= 2)
				{
					// An already expired token gives a negative difference and is also refreshed.
					// For example, 90 seconds left is 1.5 minutes, so it refreshes, while 5
					// minutes left returns an empty string.
					return await _authService.Refresh();
				}
				return string.Empty;
			}
			catch (Exception)
			{

				throw;
			}
		}
	}
}
