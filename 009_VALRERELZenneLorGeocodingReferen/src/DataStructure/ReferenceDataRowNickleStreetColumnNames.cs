namespace VALREREL.ZenneLor.Geocoding.ReferenceData.DataStructure
{
    /// <summary>
    /// Column names of the street segment tables; constants, since mappings are matched against
    /// them in switch statements.
    /// </summary>
    public static class ReferenceDataRowNickleStreetColumnNames
    {
        public const string City = "City";
        public const string Country = "Country";
        public const string County = "County";
        public const string CountySubregion = "CountySubregion";
        public const string MinorCivilDivision = "MinorCivilDivision";
        public const string NumberFrom = "NumberFrom";
        public const string NumberTo = "NumberTo";
        public const string PostArticle = "PostArticle";
        public const string PreArticle = "PreArticle";
        public const string PostDirectional = "PostDirectional";
        public const string PreDirectional = "PreDirectional";
        public const string PostQualifier = "PostQualifier";
        public const string PreQualifier = "PreQualifier";
        public const string PreType = "PreType";
        public const string Side = "Side";
        public const string State = "State";
        public const string StreetName = "StreetName";
        public const string Suffix = "Suffix";
        public const string ZIP = "ZIP";
        public const string SoundexCity = "Soundex_City";
        public const string SoundexStreetName = "Soundex_StreetName";
    }
}
