namespace DataBaseLib
{
    /// <summary>
    /// A text language for one kind of build; the tables store it as its integer value. The short
    /// names are the desktop languages and the Mobile names the mobile ones.
    /// </summary>
    public enum Language
    {
        RuBigfish,
        EnBigfish,
        RuIos,
        EnIos,
        JpBigfish,
        JpIos,
        Chinese,

        Ru = RuBigfish,
        En = EnBigfish,
        Jp = JpBigfish,
        Japanese = JpBigfish,
        RuMobile = RuIos,
        EnMobile = EnIos,
        JpMobile = JpIos
    }
}
