using System.Security.Claims;

namespace EldeLin.Blazor.Shared.helper
{
    /// <summary>
    /// Reads the claims out of a JWT's payload without checking its signature; the server checks
    /// the token on every request.
    /// </summary>
    public static class JwtParser
    {
        /// <summary>
        /// Each payload property becomes a claim of that type. An array gives one claim per item,
        /// so a user with several roles gets several role claims.
        /// </summary>
        public static IEnumerable<Claim> ParseClaimsFromJwt(string jwt)
        {
            var claims = new List<Claim>();
            var payload = jwt.Split('.')[1];
            var jsonBytes = ParseBase64WithoutPadding(payload);
            using var document = JsonDocument.Parse(jsonBytes);
            foreach (var property in document.RootElement.EnumerateObject())
            {
                if (property.Value.ValueKind == JsonValueKind.Array)
                {
                    foreach (var item in property.Value.EnumerateArray())
                    {
                        claims.Add(new Claim(property.Name, ValueText(item)));
                    }
                }
                else
                {
                    claims.Add(new Claim(property.Name, ValueText(property.Value)));
                }
            }
            return claims;
        }

        private static string ValueText(JsonElement value)
        {
            return value.ValueKind == JsonValueKind.String ? value.GetString() : value.GetRawText();
        }

        /// <summary>
        /// JWT parts are base64url without padding.
        /// </summary>
        private static byte[] ParseBase64WithoutPadding(string base64)
        {
            base64 = base64.Replace('-', '+').Replace('_', '/');
            switch (base64.Length % 4)
            {
                case 2: base64 += "=="; break;
                case 3: base64 += "="; break;
            }
            return Convert.FromBase64String(base64);
        }
    }
}
