namespace Lorvirix.Text
{
    /// <summary>
    /// Represents a codepage for en-/decoding purposes.
    /// </summary>
    public enum Codepage
    {
        /// <summary>IBM EBCDIC US-Canada</summary>
        IbmEbcdicUSCanada = 37,
        /// <summary>OEM United States</summary>
        OemUS = 437,
        /// <summary>IBM EBCDIC International</summary>
        IbmEbcdicInternational = 500,
        /// <summary>Arabic (ASMO 708)</summary>
        ArabicAsmo = 708,
        /// <summary>Arabic (ASMO-449+, BCON V4)</summary>
        ArabicAsmoBcon = 709,
        /// <summary>Arabic (Transparent Arabic)</summary>
        ArabicTransparentArabic = 710,
        /// <summary>Arabic (Transparent ASMO); Arabic (DOS)</summary>
        ArabicTransparentAsmoArabicDOS = 720,
        /// <summary>OEM Greek (formerly 437G); Greek (DOS)</summary>
        OemGreekFormerly437gGreekDOS = 737,
        /// <summary>OEM Baltic; Baltic (DOS)</summary>
        OemBalticDOS = 775,
        /// <summary>OEM Multilingual Latin 1; Western European (DOS)</summary>
        OemMultilingualLatin1WesternEuropeanDOS = 850,
        /// <summary>OEM Latin 2; Central European (DOS)</summary>
        OemLatin2CentralEuropeanDOS = 852,
        /// <summary>OEM Cyrillic (primarily Russian)</summary>
        OemCyrillicPrimarilyRussian = 855,
        /// <summary>OEM Turkish; Turkis (DOS)</summary>
        OemTurkishTurkisDOS = 857,
        /// <summary>OEM Multilingual Latin 1 + Euro symbol</summary>
        OemMultilingualLatin1EuroSymbol = 858,
        /// <summary>OEM Portuguese; Portuguese (DOS)</summary>
        OemPortuguesePortugueseDOS = 860,
        /// <summary>OEM Icelandic; Icelandic (DOS)</summary>
        OemIcelandicIcelandicDOS = 861,
        /// <summary>OEM Hebrew; Hebrew (DOS)</summary>
        OemHebrewHebrewDOS = 862,
        /// <summary>OEM French Canadian; French Canadian (DOS)</summary>
        OemFrenchCanadianFrenchCanadianDOS = 863,
        /// <summary>OEM Arabic; Arabic 864</summary>
        OemArabicArabic864 = 864,
        /// <summary>OEM Nordic; Nordic (DOS)</summary>
        OemNordicNordicDOS = 865,
        /// <summary>OEM Russian; Cyrillic (DOS)</summary>
        OemRussianCyrillicDOS = 866,
        /// <summary>OEM Modern Greek; Greek, Modern (DOS)</summary>
        OemModernGreekGreekModernDOS = 869,
        /// <summary>IBM EBCDIC Multilingual/ROECE (Latin 2); IBM EBCDIC Multilingual Latin 2</summary>
        IbmEbcdicMultilingualRoeceLatin2 = 870,
        /// <summary>ANSI/OEM Thai (same as 28605, ISO 8859-15); Thai (Windows)</summary>
        AnsiOemThaiWindows = 874,
        /// <summary>IBM EBCDIC Greek Modern</summary>
        ImbEbcdicGreekModern = 875,
        /// <summary>ANSI/OEM Japanese; Japanese (Shift-JIS)</summary>
        AnsiOemJapaneseShiftJIS = 932,
        /// <summary>ANSI/OEM Simplified Chinese (PRC, Singapore); Chinese Simplified (GB2312)</summary>
        AnsiOemSimplifiedChineseGB2312 = 936,
        /// <summary>ANSI/OEM Korean (Unified Hangul Code)</summary>
        AnsiOemKorean = 949,
        /// <summary>ANSI/OEM Traditional Chinese (Taiwan; Hong Kong SAR, PRC); Chinese Traditional (Big5)</summary>
        AnsiOemTraditionalCheneseBig5 = 950,
        /// <summary>IBM EBCDIC Turkish (Latin 5)</summary>
        IbmEbcdicTurkishLatin5 = 1026,
        /// <summary>IBM EBCDIC Latin 1/Open System</summary>
        IbmEbcdicLatin1 = 1047,
        /// <summary>IBM EBCDIC US-Canada (037 + Euro symbol); IBM EBCDIC (US-Canada-Euro)</summary>
        IbmEbcdicUSCanadaEuro = 1140,
        /// <summary>IBM EBCDIC Germany (20273 + Euro symbol); IBM EBCDIC (Germany-Euro)</summary>
        IbmEbcdicGermanyEuro = 1141,
        /// <summary>IBM EBCDIC Denmark-Norway(20277 + Euro symbol); IBM EBCDIC (Denmark-Norway-Euro)</summary>
        IbmEbcdicDenmarkNorwayEuro = 1142,
        /// <summary>IBM EBCDIC Finland-Sweden (20278 + Euro symbol); IBM EBCDIC (Finland-Sweden-Euro)</summary>
        IbmEbcdicFinlandSwedenEuro = 1143,
        /// <summary>IBM EBCDIC Italy (20280 + Euro symbol); IBM EBCDIC (Italy-Euro)</summary>
        IbmEbcdicItalyEuro = 1144,
        /// <summary>IBM EBCDIC Latin America-Spain (20284 + Euro symbol); IBM EBCDIC (Spain-Euro)</summary>
        IbmEbcdicLatinAmericaSpainEuro = 1145,
        /// <summary>IBM EBCDIC UK (20285 + Euro symbol); IBM EBCDIC (UK-Euro)</summary>
        IbmEbcdicUnitedKingdomEuro = 1146,
        /// <summary>IBM EBCDIC France (20297 + Euro symbol); IBM EBCDIC (France-Euro)</summary>
        IbmEbcdicFranceEuro = 1147,
        /// <summary>IBM EBCDIC International (500 + Euro symbol); IBM EBCDIC (International-Euro)</summary>
        IbmEbcdicInternationalEuro = 1148,
        /// <summary>IBM EBCDIC Icelandic (20871 + Euro symbol); IBM EBCDIC (Icelandic-Euro)</summary>
        IbmEbcdicIcelandicEuro = 1149,
        /// <summary>Unicode UTF-16, little endian byte order (BMP of ISO 10646); available only to managed applications</summary>
        LittleEndianUnicodeUTF16 = 1200,
        /// <summary>Unicode UTF-16, big endian byte order; available only to managed applications</summary>
        BigEndianUnicodeUTF16 = 1201,
        /// <summary>ANSI Central European; Central European (Windows)</summary>
        AnsiCentralEuropeanWindows = 1250,
        /// <summary>ANSI Cyrillic; Cyrillic (Windows)</summary>
        AnsiCyrillicWindows = 1251,
        /// <summary>ANSI Latin 1; Western European (Windows)</summary>
        AnsiLatin1WesternEuropeanWindows = 1252,
        /// <summary>ANSI Greek; Greek (Windows)</summary>
        AnsiGreekWindows = 1253,
        /// <summary>ANSI Turkish; Turkish (Windows)</summary>
        AnsiTurkishWindows = 1254,
        /// <summary>ANSI Hebrew; Hebrew (Windows)</summary>
        AnsiHebrewWindows = 1255,
        /// <summary>ANSI Arabic; Arabic (Windows)</summary>
        AnsiArabicWindows = 1256,
        /// <summary>ANSI Baltic; Baltic (Windows)</summary>
        AnsiBalticWindows = 1257,
        /// <summary>ANSI/OEM Vietnamese; Vietnamese (Windows)</summary>
        AnsiOemVietnameseWindows = 1258,
        /// <summary>Korean (Johab)</summary>
        KoreanJohab = 1361,
        /// <summary>MAC Roman; Western European (Mac)</summary>
        MacRomanWesternEuropeanMac = 10000,
        /// <summary>Japanese (Mac)</summary>
        JapaneseMac = 10001,
        /// <summary>MAC Traditional Chinese (Big5); Chinese Traditional (Mac)</summary>
        MacTraditionalChineseBig5 = 10002,
        /// <summary>Korean (Mac)</summary>
        KoreanMac = 10003,
        /// <summary>Arabic (Mac)</summary>
        ArabicMac = 10004,
        /// <summary>Hebrew (Mac)</summary>
        HebrewMac = 10005,
        /// <summary>Greek (Mac)</summary>
        GreekMac = 10006,
        /// <summary>Cyrillic (Mac)</summary>
        CyrillicMac = 10007,
        /// <summary>MAC Simplified Chinese (GB 2312); Chinese Simplified (Mac)</summary>
        MacSimplifiedChineseGB2312 = 10008,
        /// <summary>Romanian (Mac)</summary>
        RomanianMac = 10010,
        /// <summary>Ukrainian (Mac)</summary>
        UkrainianMac = 10017,
        /// <summary>Thai (Mac)</summary>
        ThaiMac = 10021,
        /// <summary>MAC Latin 2; Central European (Mac)</summary>
        MacLatin2CentralEuropeanMac = 10029,
        /// <summary>Icelandic (Mac)</summary>
        IcelandicMac = 10079,
        /// <summary>Turkish (Mac)</summary>
        TurkishMac = 10081,
        /// <summary>Croatian (Mac)</summary>
        CroatianMac = 10082,
        /// <summary>Unicode (UTF-32), little endian byte order; available only to managed applications</summary>
        LittleEndianUnicodeUtf32 = 12000,
        /// <summary>Unicode (UTF-32), big endian byte order; available only to managed applications</summary>
        BigEndianUnicodeUtf32 = 12001,
        /// <summary>CNS Taiwan; Chinese Traditional (CNS)</summary>
        CnsTaiwanChineseTraditional = 20000,
        /// <summary>TCA Taiwan</summary>
        TcaTaiwan = 20001,
        /// <summary>Eten Taiwan; Chinese Traditional (Eten)</summary>
        EtenTaiwanChineseTraditional = 20002,
        /// <summary>IBM5550 Taiwan</summary>
        Ibm5550Taiwan = 20003,
        /// <summary>TeleText Taiwan</summary>
        TeleTextTaiwan = 20004,
        /// <summary>Wang Taiwan</summary>
        WangTaiwan = 20005,
        /// <summary>IA5 (IRV International Alphabet No. 5, 7-bit); Western European (IA5)</summary>
        Ia5WesternEuropean = 20105,
        /// <summary>IA5 (IRV International Alphabet No. 5, 7-bit); German (IA5)</summary>
        Ia5German = 20106,
        /// <summary>IA5 (IRV International Alphabet No. 5, 7-bit); Swedish (IA5)</summary>
        Ia4Swedish = 20107,
        /// <summary>IA5 (IRV International Alphabet No. 5, 7-bit); Norwegian (IA5)</summary>
        Ia5Norwegian = 20108,
        /// <summary>US-ASCII (7-bit)</summary>
        UsAscii = 20127,
        /// <summary>T.61</summary>
        T61 = 20261,
        /// <summary>ISO 6937 Non-Spacing Accent</summary>
        Iso6937NonSpacingAccent = 20269,
        /// <summary>IBM EBCDIC Germany</summary>
        IbmEbcdicGermany = 20273,
        /// <summary>IBM EBCDIC Denmark-Norway</summary>
        IbmEbcdicDenmarkNorway = 20277,
        /// <summary>IBM EBCDIC Finland-Sweden</summary>
        IbmEbcdicFinlandSweden = 20278,
        /// <summary>IBM EBCDIC Italy</summary>
        IbmEbcdicItaly = 20280,
        /// <summary>IBM EBCDIC Latin America-Spain</summary>
        IbmEbcdicLatinAmericaSpain = 20284,
        /// <summary>IBM EBCDIC United Kingdom</summary>
        IbmEbcdicUnitedKingdom = 20285,
        /// <summary>IBM EBCDIC Japanese Katakana Extended</summary>
        IbmEbcdicJapaneseKatakanaExtended = 20290,
        /// <summary>IBM EBCDIC France</summary>
        IbmEbcdicFrance = 20297,
        /// <summary>IBM EBCDIC Arabic</summary>
        IbmEbcdicArabic = 20420,
        /// <summary>IBM EBCDIC Greek</summary>
        IbmEbcdicGreek = 20423,
        /// <summary>IBM EBCDIC Hebrew</summary>
        IbmEbcdicHebrew = 20424,
        /// <summary>IBM EBCDIC Korean Extended</summary>
        IbmEbcdicKoreanExtended = 20833,
        /// <summary>IBM EBCDIC Thai</summary>
        IbmEbcdicThai = 20838,
        /// <summary>Russian (KOI8-R); Cyrillic (KOI8-R)</summary>
        RussianCyrillicKOI8R = 20866,
        /// <summary>IBM EBCDIC Icelandic</summary>
        IbmEbcdicIcelandic = 20871,
        /// <summary>IBM EBCDIC Cyrillic Russian</summary>
        IbmEbcdicCyrillicRussian = 20880,
        /// <summary>IBM EBCDIC Turkish</summary>
        IbmEbcdicTurkish = 20905,
        /// <summary>IBM EBCDIC Latin 1/Open System (1047 + Euro symbol)</summary>
        IbmEbcdicLatin1OpenSystem = 20924,
        /// <summary>Japanese (JIS 0208-1990 and 0212-1990)</summary>
        JapaneseJIS = 20932,
        /// <summary>Chinese Simplified (GB2312-80); Chinese Simplified (GB2312)</summary>
        SimplifiedChineseGB2312 = 20936,
        /// <summary>Korean Wansung</summary>
        KoreanWansung = 20949,
        /// <summary>IBM EBCDIC Cyrillic Serbian-Bulgarian</summary>
        IbmEbcdicCyrillicSerbianBulgarian = 21025,
        /// <summary>
        /// Each member's number is the code page number itself, so casting a member to int gives
        /// the identifier that goes to Encoding.GetEncoding(int). Renaming a member is harmless,
        /// but changing a number changes the code page that callers select. The numbers are not
        /// contiguous. Before casting an outside integer to Codepage, check it with Enum.IsDefined,
        /// because a cast never rejects a number that is not listed. A defined member does not
        /// promise that Encoding.GetEncoding can resolve it on a given machine, so callers should
        /// expect that call to fail.
        /// </summary>
        Deprecated = 21027,
        /// <summary>Ukrainian (KOI8-U); Cyrillic (KOI8-U)</summary>
        UkrainianCyrillicKOI8U = 21866,
        /// <summary>ISO 8859-1 Latin 1; Western European (ISO)</summary>
        Iso8859Latin1WesternEuropean = 28591,
        /// <summary>ISO 8859-2 Central European; Central European (ISO)</summary>
        Iso8859CentralEuropean = 28592,
        /// <summary>ISO 8859-3 Latin 3</summary>
        Iso8859Latin3 = 28593,
        /// <summary>ISO 8859-4 Baltic</summary>
        Iso8859Baltic = 28594,
        /// <summary>ISO 8859-5 Cyrillic</summary>
        Iso8859Cyrillic = 28595,
        /// <summary>ISO 8859-6 Arabic</summary>
        Iso8859Arabic = 28596,
        /// <summary>ISO 8859-7 Greek</summary>
        Iso8859Greek = 28597,
        /// <summary>ISO 8859-8 Hebrew; Hebrew (ISO-Visual)</summary>
        IsoVisual8859Hebrew = 28598,
        /// <summary>ISO 8859-9 Turkish</summary>
        Iso8859Turkish = 28599,
        /// <summary>ISO 8859-13 Estonian</summary>
        Iso8859Estonian = 28603,
        /// <summary>ISO 8859-15 Latin 9</summary>
        Iso8859Latin9 = 28605,
        /// <summary>Europa 3</summary>
        Europa3 = 29001,
        /// <summary>ISO 8859-8 Hebrew; Hebrew (ISO-Logical)</summary>
        IsoLogical8859Hebrew = 38598,
        /// <summary>ISO 2022 Japanese with no halfwidth Katakana; Japanese (JIS)</summary>
        Iso2022JapaneseJIS = 50220,
        /// <summary>ISO 2022 Japanese with halfwidth Katakana; Japanese (JIS-Allow 1 byte Kana)</summary>
        Iso2022Halfwidh = 50221,
        /// <summary>ISO 2022 Japanese JIS X 0201-1989; Japanese (JIS-Allow 1 byte Kana - SO/SI)</summary>
        IsoJapaneseJisX02011989 = 50222,
        /// <summary>ISO 2022 Korean</summary>
        Iso2022Korean = 50225,
        /// <summary>ISO 2022 Simplified Chinese; Chinese Simplified (ISO 2022)</summary>
        Iso2022SimplifiedChinese = 50227,
        /// <summary>ISO 2022 Traditional Chinese</summary>
        Iso2022TraditionalChinese = 50229,
        /// <summary>EBCDIC Japanese (Katakana) Extended</summary>
        EbcdicJapaneseKatakanaExtended = 50930,
        /// <summary>EBCDIC US-Canada and Japanese</summary>
        EbcdicUsCanadaJapanese = 50931,
        /// <summary>EBCDIC Korean Extended and Korean</summary>
        EbcdicKoreanExtended = 50933,
        /// <summary>EBCDIC Simplified Chinese Extended and Simplified Chinese</summary>
        EbcdicSimplifiedChineseExtendedAndSimplified = 50935,
        /// <summary>EBCDIC Simplified Chinese</summary>
        EbcdicSimplifiedChinese = 50936,
        /// <summary>EBCDIC US-Canada and Traditional Chinese</summary>
        EbcdicUsCanadaAndTraditionalChinese = 50937,
        /// <summary>EBCDIC Japanese (Latin) Extended and Japanese</summary>
        EbcdicJapaneseLatinExtended = 50939,
        /// <summary>EUC Japanese</summary>
        EucJapanese = 51932,
        /// <summary>EUC Simplified Chinese; Chinese Simplified (EUC)</summary>
        EucSimpliefiedChinese = 51936,
        /// <summary>EUC Korean</summary>
        EucKorean = 51949,
        /// <summary>EUC Traditional Chinese</summary>
        EucTraditionalChinese = 51950,
        /// <summary>HZ-GB2312 Simplified Chinese; Chinese Simplified (HZ)</summary>
        HzGb2312SimplifiedChinese = 52936,
        /// <summary>GB18030 Simplified Chinese (4 byte); Chinese Simplified (GB18030)</summary>
        GB18030SimplifiedChinese = 54936,
        /// <summary>ISCII Devanagari</summary>
        IsciiDevangari = 57002,
        /// <summary>ISCII Bengali</summary>
        IsciiBengali = 57003,
        /// <summary>ISCII Tamil</summary>
        IsciiTamil = 57004,
        /// <summary>ISCII Telugu</summary>
        IsciiTelugu = 57005,
        /// <summary>ISCII Assamese</summary>
        IsciiAssamese = 57006,
        /// <summary>ISCII Oriya</summary>
        IsciiOriya = 57007,
        /// <summary>ISCII Kannada</summary>
        IsciiKannada = 57008,
        /// <summary>ISCII Malayalam</summary>
        IsciiMalayalam = 57009,
        /// <summary>ISCII Gujarati</summary>
        IsciiGujarati = 57010,
        /// <summary>ISCII Punjabi</summary>
        IsciiPunjabi = 57011,
        /// <summary>Unicode (UTF-7)</summary>
        UnicodeUtf7 = 65000,
        /// <summary>Unicode (UTF-8)</summary>
        UnicodeUtf8 = 65001
    }
}
