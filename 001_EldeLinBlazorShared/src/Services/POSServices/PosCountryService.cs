/*
 * Holds country data in memory for POS addresses and phone numbers: country records with currency
 * code and flag path, cities per country, and phone rules per country. The constructor fills all
 * of it once, and the methods only read it. The phone methods clean input down to digits and '+',
 * strip the country's calling code in either of its two forms, then validate, reformat or split
 * what remains.
 */
using EldeLin.Blazor.Shared.ViewModels.POS;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using ISO3166;
using System;
using System.Globalization;
using System.Text.Json;
using System.Net.Http.Json;

namespace EldeLin.Blazor.Shared.Services.POSServices;

public class PosCountryService
{
    public List<Countries> CountriesList { get; set; }
    public string DefaultCountry { get; set; }

    /// <summary>
    /// The phone rules (by two-letter code) and the cities (by country name) come from the
    /// library's PosCountryService.json, the currencies from .NET's region data, and the countries
    /// from the ISO 3166 list.
    /// </summary>
    public PosCountryService()
    {
        // The resource name is the full type name plus ".json", so the JSON must stay embedded
        // under that name in the same assembly as this class.
        using var file = typeof(PosCountryService).Assembly.GetManifestResourceStream(typeof(PosCountryService).FullName + ".json");
        using var data = JsonDocument.Parse(file);
        PhoneNumbers = data.RootElement.GetProperty("PhoneNumbers").Deserialize<Dictionary<string, PhoneNumberInfo>>();
        countriesAndCities = data.RootElement.GetProperty("Cities").Deserialize<Dictionary<string, List<string>>>();
        // Has to run before the next line, because MapCountry reads this dictionary to set
        // CurrencyCode.
        countriesAndCurrencies = Country.List.ToDictionary(c => c.TwoLetterCode, c => new RegionInfo(c.TwoLetterCode).ISOCurrencySymbol);
        CountriesList = Country.List.Select(MapCountry).ToList();
    }

    public List<string> GetCitiesForCountry(string country)
    {
        // A country missing from the cities data gets a new empty list. A known country gets the
        // stored list itself, so changes a caller makes to it show up in later calls.
        if (countriesAndCities.TryGetValue(country, out List<string> cities))
        {
            return cities;
        }

        return new List<string>();
    }



    public class PhoneNumberInfo
    {
        public string CountryName { get; set; } = string.Empty;
        public string CallingCode { get; set; } = string.Empty;
        public string CallingCodeWithZeros { get; set; } = string.Empty;
        public int PhoneNumberLength { get; set; }

    }

    public bool IsValidPhoneNumber(string phoneNumber, string countryCode)
    {
        // An unknown country code returns false here, while the two Format methods throw for it
        // through the dictionary indexer.
        if (!PhoneNumbers.ContainsKey(countryCode)) return false;

        phoneNumber = ExtractNumericValuesAndPlus(phoneNumber);

        if (string.IsNullOrEmpty(phoneNumber)) return false;
        var PhoneNumberInfo = PhoneNumbers[countryCode];
        var strippedNumber = phoneNumber;

        // The plain calling code is tried before the zero-prefixed form. Take an entry with
        // CallingCode "+12", CallingCodeWithZeros "0012" and PhoneNumberLength 8: "+12 3456-7890"
        // cleans to "+1234567890", loses "+12" and leaves "34567890", which has eight digits, so
        // it passes. A number with neither prefix is measured whole.
        if (strippedNumber.StartsWith(PhoneNumberInfo.CallingCode))
        {
            strippedNumber = strippedNumber.Remove(0, PhoneNumberInfo.CallingCode.Length);
        }
        else if (strippedNumber.StartsWith(PhoneNumberInfo.CallingCodeWithZeros))
        {
            strippedNumber = strippedNumber.Remove(0, PhoneNumberInfo.CallingCodeWithZeros.Length);
        }
        if (string.IsNullOrEmpty(strippedNumber) || strippedNumber.Length != PhoneNumberInfo.PhoneNumberLength) return false;

        return true;


    }

    public string FormatPhoneNumber(string phoneNumber, string countryCode)
    {
        var localCallingCode = PhoneNumbers[countryCode];

        phoneNumber = ExtractNumericValuesAndPlus(phoneNumber);

        if (phoneNumber.StartsWith(localCallingCode.CallingCode))
        {
            phoneNumber = phoneNumber.Remove(0, localCallingCode.CallingCode.Length);
        }
        else if (phoneNumber.StartsWith(localCallingCode.CallingCodeWithZeros))
        {
            phoneNumber = phoneNumber.Remove(0, localCallingCode.CallingCodeWithZeros.Length);
        }

        // With the same sample entry, "0012 3456 7890" cleans to "001234567890", loses "0012" and
        // comes back as "+1234567890". Both prefix styles end up in the CallingCode form.
        return localCallingCode.CallingCode + phoneNumber;
    }

    public string FormatPhoneNumberWithoutCountryCode(string phoneNumber, string countryCode)
    {
        var localCallingCode = PhoneNumbers[countryCode];


        phoneNumber = ExtractNumericValuesAndPlus(phoneNumber);

        if (phoneNumber.StartsWith(localCallingCode.CallingCode))
        {
            phoneNumber = phoneNumber.Remove(0, localCallingCode.CallingCode.Length);
        }
        else if (phoneNumber.StartsWith(localCallingCode.CallingCodeWithZeros))
        {
            phoneNumber = phoneNumber.Remove(0, localCallingCode.CallingCodeWithZeros.Length);
        }
        return phoneNumber;
    }

    public (string countryCode, string phoneNumber) GetCountryCodeAndNumber(string phoneNumber)
    {
        // Returns the first entry, in the dictionary's enumeration order, whose code starts the
        // number. The input is not cleaned first, so spaces or dashes stay in the returned local
        // part. If one calling code is a prefix of another, that order decides which country is
        // reported.
        foreach (var kvp in PhoneNumbers)
        {
            var phoneNumberInfo = kvp.Value;

            if (phoneNumber.StartsWith(phoneNumberInfo.CallingCode))
            {
                return (kvp.Key, phoneNumber.Substring(phoneNumberInfo.CallingCode.Length));
            }
            else if (phoneNumber.StartsWith(phoneNumberInfo.CallingCodeWithZeros))
            {
                return (kvp.Key, phoneNumber.Substring(phoneNumberInfo.CallingCodeWithZeros.Length));
            }
        }

        return (null, null); // Phone number not found in dictionary
    }



    private string ExtractNumericValuesAndPlus(string input)
    {
        // Keeps every run of digits and '+' and joins the runs, so "+12 (3) 45" becomes "+12345".
        // A '+' in the middle of the input stays where it was.
        Regex regex = new Regex("[0-9+]+");
        var test = regex.Matches(input);

        return Regex.Replace(string.Join("", test), @"\s+", "");

    }

    public KeyValuePair<string, PhoneNumberInfo>? GetPhoneNumberInfoByCallingCode(string callingCodeWithZeros)
    {
        // Matches on CallingCodeWithZeros only. When nothing matches, FirstOrDefault gives a
        // default pair, so the nullable result still has a value, with a null Key and a null
        // Value.
        return PhoneNumbers.FirstOrDefault(entry => entry.Value.CallingCodeWithZeros == callingCodeWithZeros);

    }

    public Dictionary<string, List<string>> countriesAndCities { get; }

    public Dictionary<string, PhoneNumberInfo> PhoneNumbers { get; }

    public Dictionary<string, string> countriesAndCurrencies { get; }


    /// <summary>
    /// The flag path uses the lower-cased two-letter code, so "GB" gives "/CountryFlags/gb.svg".
    /// CurrencyCode falls back to an empty string when the code has no currency entry.
    /// </summary>
    Countries MapCountry(Country c)
    {
        return new Countries
        {
            Name = c.Name,
            TwoLetterCode = c.TwoLetterCode,
            ThreeLetterCode = c.ThreeLetterCode,
            NumericCode = c.NumericCode,
            CurrencyCode = countriesAndCurrencies.ContainsKey(c.TwoLetterCode) ? countriesAndCurrencies[c.TwoLetterCode] : "",
            CountryImage = "/CountryFlags/" + c.TwoLetterCode.ToLower() + ".svg"
        };
    }
}
