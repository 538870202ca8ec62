// Stand-in for the ISO3166 package: the ISO 3166-1 country list, its names and codes read from .NET's RegionInfo.
using System.Globalization;

namespace ISO3166
{
    public class Country
    {
        public string Name { get; private set; }
        public string TwoLetterCode { get; private set; }
        public string ThreeLetterCode { get; private set; }
        /// <summary>The three-digit ISO 3166-1 numeric code, with its leading zeros.</summary>
        public string NumericCode { get; private set; }

        /// <summary>
        /// Every country of ISO 3166-1 that .NET's region data describes, by English name. .NET
        /// holds no numeric codes, so those come from the table below (two-letter code followed
        /// by the numeric code).
        /// </summary>
        public static IReadOnlyList<Country> List => list ??= Load();

        private static IReadOnlyList<Country> list;

        private const string NumericCodes =
            "AD020AE784AF004AG028AI660AL008AM051AO024AQ010AR032AS016AT040AU036AW533AX248AZ031BA070BB052BD050BE056" +
            "BF854BG100BH048BI108BJ204BL652BM060BN096BO068BQ535BR076BS044BT064BV074BW072BY112BZ084CA124CC166CD180" +
            "CF140CG178CH756CI384CK184CL152CM120CN156CO170CR188CU192CV132CW531CX162CY196CZ203DE276DJ262DK208DM212" +
            "DO214DZ012EC218EE233EG818EH732ER232ES724ET231FI246FJ242FK238FM583FO234FR250GA266GB826GD308GE268GF254" +
            "GG831GH288GI292GL304GM270GN324GP312GQ226GR300GS239GT320GU316GW624GY328HK344HM334HN340HR191HT332HU348" +
            "ID360IE372IL376IM833IN356IO086IQ368IR364IS352IT380JE832JM388JO400JP392KE404KG417KH116KI296KM174KN659" +
            "KP408KR410KW414KY136KZ398LA418LB422LC662LI438LK144LR430LS426LT440LU442LV428LY434MA504MC492MD498ME499" +
            "MF663MG450MH584MK807ML466MM104MN496MO446MP580MQ474MR478MS500MT470MU480MV462MW454MX484MY458MZ508NA516" +
            "NC540NE562NF574NG566NI558NL528NO578NP524NR520NU570NZ554OM512PA591PE604PF258PG598PH608PK586PL616PM666" +
            "PN612PR630PS275PT620PW585PY600QA634RE638RO642RS688RU643RW646SA682SB090SC690SD729SE752SG702SH654SI705" +
            "SJ744SK703SL694SM674SN686SO706SR740SS728ST678SV222SX534SY760SZ748TC796TD148TF260TG768TH764TJ762TK772" +
            "TL626TM795TN788TO776TR792TT780TV798TW158TZ834UA804UG800UM581US840UY858UZ860VA336VC670VE862VG092VI850" +
            "VN704VU548WF876WS882YE887YT175ZA710ZM894ZW716";

        private static IReadOnlyList<Country> Load()
        {
            var countries = new List<Country>();
            for (var i = 0; i < NumericCodes.Length; i += 5)
            {
                var twoLetterCode = NumericCodes.Substring(i, 2);
                RegionInfo region;
                try
                {
                    region = new RegionInfo(twoLetterCode);
                }
                catch (ArgumentException)
                {
                    // A code the region data does not hold is left out.
                    continue;
                }
                countries.Add(new Country
                {
                    Name = region.EnglishName,
                    TwoLetterCode = twoLetterCode,
                    ThreeLetterCode = region.ThreeLetterISORegionName,
                    NumericCode = NumericCodes.Substring(i + 2, 3)
                });
            }
            return countries.OrderBy(c => c.Name, StringComparer.Ordinal).ToList();
        }
    }
}
