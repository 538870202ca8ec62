/*
 * Holds a single language choice for login, English by default, with the Arabic flag always
 * derived as its opposite.
 */
using Microsoft.AspNetCore.Components;
using System.Net.Http;
using System.Security.Claims;

namespace EldeLin.Blazor.Shared.Services
{
    public class LoginService
    {
        public LoginService()
        {
           
        }

        public bool LoginIsEnglish { get; set; } = true;

        public bool LoginIsArabic  => !LoginIsEnglish;

    }
}
