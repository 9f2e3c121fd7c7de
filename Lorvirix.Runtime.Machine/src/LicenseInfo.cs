/*
 * Builds an immutable, read-only record of license holder details from a Hashtable of named
 * entries, whose keys are fetched through ResourceStrings.LookupString. Everything happens once in
 * the constructor: each known key is read if present, text fields are copied as strings, and a few
 * fields are parsed or given fallbacks. The properties then return those stored values unchanged.
 */
using System;
using System.Collections;
using System.Globalization;
using Lorvirix.Platform;

/// <summary>
/// Has no setters or mutating methods, so the values fixed in the constructor are what every
/// property returns for the life of the instance.
/// </summary>
internal sealed class LicenseInfo : ILicenseCodeUser
{
        readonly string _cityName;

        readonly string _contactFirstName;

        readonly string _contactLastName;

        readonly string _companyName;

        readonly string _countryName;

        readonly string _email;

        readonly string _firstName;

        readonly string _lastName;

        readonly string _retailerName;

        readonly string _serialNumber;

        readonly string _streetName;

        readonly string _streetNumber;

        /// <summary>
        /// Null means the entry was missing, empty, or could not be parsed as a date.
        /// </summary>
        readonly DateTime? _supportExpiryDate;

        readonly bool _useNoBranding;

        /// <summary>
        /// After construction this is at least 1.
        /// </summary>
        readonly int _volume;

        readonly string _zipCode;

        /// <summary>
        /// A missing key leaves the matching field null. A present value that is not a string also
        /// becomes null, because the "as string" cast yields null rather than throwing.
        /// </summary>
        internal LicenseInfo(Hashtable hashtable)
        {
            ArgumentValidator.ValidateNotNull(hashtable, ResourceStrings.LookupString(-1276213769), false);

            if (hashtable.ContainsKey(ResourceStrings.LookupString(-1276213786)))
            {
                this._cityName = hashtable[ResourceStrings.LookupString(-1276213786)] as string;
            }
            if (hashtable.ContainsKey(ResourceStrings.LookupString(-1276214255)))
            {
                this._contactFirstName = hashtable[ResourceStrings.LookupString(-1276214255)] as string;
            }
            if (hashtable.ContainsKey(ResourceStrings.LookupString(-1276214264)))
            {
                this._contactLastName = hashtable[ResourceStrings.LookupString(-1276214264)] as string;
            }
            if (hashtable.ContainsKey(ResourceStrings.LookupString(-1276214238)))
            {
                this._companyName = hashtable[ResourceStrings.LookupString(-1276214238)] as string;
            }
            if (hashtable.ContainsKey(ResourceStrings.LookupString(-1276214192)))
            {
                this._countryName = hashtable[ResourceStrings.LookupString(-1276214192)] as string;
            }
            if (hashtable.ContainsKey(ResourceStrings.LookupString(-1276214202)))
            {
                this._email = hashtable[ResourceStrings.LookupString(-1276214202)] as string;
            }
            if (hashtable.ContainsKey(ResourceStrings.LookupString(-1276214158)))
            {
                this._firstName = hashtable[ResourceStrings.LookupString(-1276214158)] as string;
            }

            // Runs after _firstName has been read, so an empty or absent contact first name takes
            // the holder's first name. Moving this above the first-name lookup would make the
            // fallback copy null.
            if (string.IsNullOrEmpty(this._contactFirstName))
            {
                this._contactFirstName = this._firstName;
            }

            if (hashtable.ContainsKey(ResourceStrings.LookupString(-1276214174)))
            {
                this._lastName = hashtable[ResourceStrings.LookupString(-1276214174)] as string;
            }

            // Same fallback for the last name, and it depends on _lastName already being set just
            // above.
            if (string.IsNullOrEmpty(this._contactLastName))
            {
                this._contactLastName = this._lastName;
            }

            // The second key is consulted only when the first key is absent entirely. If the first
            // key is present with a null or non-string value, the serial number stays null and the
            // second key is ignored.
            if (hashtable.ContainsKey(ResourceStrings.LookupString(-1276214163)))
            {
                this._serialNumber = hashtable[ResourceStrings.LookupString(-1276214163)] as string;
            }
            else if (hashtable.ContainsKey(ResourceStrings.LookupString(-1276214144)))
            {
                this._serialNumber = hashtable[ResourceStrings.LookupString(-1276214144)] as string;
            }

            if (hashtable.ContainsKey(ResourceStrings.LookupString(-1276214135)))
            {
                this._streetName = hashtable[ResourceStrings.LookupString(-1276214135)] as string;
            }
            if (hashtable.ContainsKey(ResourceStrings.LookupString(-1276214082)))
            {
                this._streetNumber = hashtable[ResourceStrings.LookupString(-1276214082)] as string;
            }
            if (hashtable.ContainsKey(ResourceStrings.LookupString(-1276214099)))
            {
                this._retailerName = hashtable[ResourceStrings.LookupString(-1276214099)] as string;
            }

            if (hashtable.ContainsKey(ResourceStrings.LookupString(-1276214080)))
            {
                string supportExpiryDateString = hashtable[ResourceStrings.LookupString(-1276214080)] as string;

                // The initial value is only a placeholder for the out parameter. The field is set
                // only when TryParse succeeds, so a bad string leaves _supportExpiryDate null
                // rather than the current time.
                var date = DateTime.Now;
                // Surrounding whitespace is trimmed, and the invariant culture is used so the
                // stored text parses the same way regardless of the machine's regional settings.
                if (!string.IsNullOrEmpty(supportExpiryDateString)
                    && DateTime.TryParse(supportExpiryDateString.Trim(),
                            CultureInfo.InvariantCulture,
                            DateTimeStyles.None,
                            out date))
                {
                    this._supportExpiryDate = date;
                }
            }

            if (hashtable.ContainsKey(ResourceStrings.LookupString(-1276214024)))
            {
                string useNoBranding = hashtable[ResourceStrings.LookupString(-1276214024)] as string;

                bool useNoBrandingNotNull;
                // bool.TryParse accepts "true" or "false" in any letter case, with surrounding
                // whitespace allowed. Any other text, such as "yes" or "1", leaves the flag at its
                // default of false.
                if (useNoBranding != null && bool.TryParse(useNoBranding, out useNoBrandingNotNull))
                {
                    this._useNoBranding = useNoBrandingNotNull;
                }
            }

            if (hashtable.ContainsKey(ResourceStrings.LookupString(-1276214036)))
            {
                string volumeString = hashtable[ResourceStrings.LookupString(-1276214036)] as string;
                int volume;
                // Unlike the date, this parse uses the current culture. Text that is not a valid
                // Int32, or that overflows it, leaves _volume at 0.
                if (volumeString != null && int.TryParse(volumeString, out volume))
                {
                    this._volume = volume;
                }
            }

            // Clamps missing, zero, negative or unparsable volumes to a single unit. For example,
            // "-3" parses to -3 and is then raised to 1, and an absent key gives 0, which also
            // becomes 1.
            if (this._volume <= 0)
            {
                this._volume = 1;
            }

            if (hashtable.ContainsKey(ResourceStrings.LookupString(-1276213479)))
            {
                this._zipCode = hashtable[ResourceStrings.LookupString(-1276213479)] as string;
            }
        }

        public string CityName
        {
            get { return this._cityName; }
        }

        public string ContactFirstName
        {
            get { return this._contactFirstName; }
        }

        public string ContactLastName
        {
            get { return this._contactLastName; }
        }

        public string CompanyName
        {
            get { return this._companyName; }
        }

        public string CountryName
        {
            get { return this._countryName; }
        }

        public string Email
        {
            get { return this._email; }
        }

        public string FirstName
        {
            get { return this._firstName; }
        }

        public string LastName
        {
            get { return this._lastName; }
        }

        public string RetailerName
        {
            get { return this._retailerName; }
        }

        public string SerialNumber
        {
            get { return this._serialNumber; }
        }

        public string StreetName
        {
            get { return this._streetName; }
        }

        public string StreetNumber
        {
            get { return this._streetNumber; }
        }

        /// <summary>
        /// Callers must handle null, which means there is no usable expiry date.
        /// </summary>
        public DateTime? SupportExpiryDate
        {
            get { return this._supportExpiryDate; }
        }

        public bool UseNoBranding
        {
            get { return this._useNoBranding; }
        }

        /// <summary>
        /// Never below 1, because of the clamp in the constructor.
        /// </summary>
        public int Volume
        {
            get { return this._volume; }
        }

        public string ZipCode
        {
            get { return this._zipCode; }
        }
}
