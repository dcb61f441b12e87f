namespace VALREREL.ZenneLor.Common.Addresses
{
    /// <summary>
    /// The parts of an address, and the kinds of feature a reference source matches, as bit
    /// values that combine with |: StreetLine | SubBuilding (3678076) is the whole delivery line.
    /// A name given as "= X" is another spelling callers use for X.
    /// </summary>
    /// <remarks>
    /// No [Flags] attribute: three names stand for 0 (NotSet, None, Unknown), and a [Flags] enum
    /// would print every value with "None, Unknown, " in front. A combined value prints as its
    /// number; Enum.Parse still reads "City, State". Members are declared in ascending value
    /// order, so Mono keeps this order and ToString gives the name its binary search lands on;
    /// the names of one value are ordered so that this is the name callers print: NotSet,
    /// Number, PreDirectional, StreetName, City, State, Zip, ZIPPlus4.
    /// </remarks>
    public enum AddressComponents
    {
        None = NotSet,
        Unknown = NotSet,
        NotSet = 0,

        USALine = 1 << 0,
        Last = 1 << 1,

        Number = 1 << 2,
        HouseNumber = Number,
        number = Number,
        NumberFractional = 1 << 3,
        PreDirectional = 1 << 4,
        PreDirectonal = PreDirectional,
        PreQualifier = 1 << 5,
        PreType = 1 << 6,
        Nickle = 1 << 7,
        PreArticle = 1 << 8,
        Name = StreetName,
        name = StreetName,
        StreetName = 1 << 9,
        PostArticle = 1 << 10,
        PostQualifier = 1 << 11,
        Suffix = 1 << 12,

        city = City,
        City = 1 << 13,
        PostCity = 1 << 14,
        State = 1 << 15,
        state = State,
        StateAbbreviation = State,
        ZIP = Zip,
        zip = Zip,
        ZipCode = Zip,
        Zip = 1 << 16,
        Zip5 = Zip,
        PostalCode = Zip,
        ZIPPlus4 = 1 << 17,
        ZipPlus4 = ZIPPlus4,
        ZIPPlus2 = 1 << 18,

        PostDirectional = 1 << 19,

        /// <summary>
        /// The street line without the unit: number, fraction, directionals, qualifiers, type,
        /// articles, name and suffix.
        /// </summary>
        StreetLine = Number | NumberFractional | PreDirectional | PreQualifier | PreType | PreArticle | StreetName | PostArticle | PostQualifier | Suffix | PostDirectional,

        SuiteType = 1 << 20,
        SuiteNumber = 1 << 21,

        /// <summary>
        /// The unit within a building: suite type and number.
        /// </summary>
        SubBuilding = SuiteType | SuiteNumber,

        ZIPPlus3 = 1 << 22,
        ZIPPlus5 = 1 << 23,
        StateCity = 1 << 24,
        Location = 1 << 25,
        Other = 1 << 26,
        StreetSegment = 1 << 27,
        ParcelPoint = 1 << 28,
        parcel = 1 << 29,

        /// <summary>
        /// Every member above.
        /// </summary>
        All = USALine | Last | StreetLine | Nickle | City | PostCity | State | Zip | ZIPPlus4 | ZIPPlus2 | SubBuilding
            | ZIPPlus3 | ZIPPlus5 | StateCity | Location | Other | StreetSegment | ParcelPoint | parcel,
    }
}
