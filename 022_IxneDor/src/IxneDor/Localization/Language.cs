namespace IxneDor.Localization
{
    /// <summary>
    /// The languages of the application; each value is the culture identifier (LCID) of the language.
    /// </summary>
    public enum Language
    {
        /// <summary>English (United States).</summary>
        English = 1033,

        /// <summary>Arabic (Saudi Arabia).</summary>
        Arabic = 1025,

        /// <summary>German (Germany).</summary>
        German = 1031,

        /// <summary>Hungarian.</summary>
        Hungarian = 1038,

        /// <summary>Italian (Italy).</summary>
        Italian = 1040,

        /// <summary>Japanese.</summary>
        Japanese = 1041,

        /// <summary>Polish.</summary>
        Polish = 1045,

        /// <summary>Chinese (People's Republic of China), simplified script.</summary>
        ChineseChina = 2052,

        /// <summary>Same as <see cref="ChineseChina"/>.</summary>
        Chinese = ChineseChina,

        /// <summary>Same as <see cref="ChineseChina"/>.</summary>
        ChineseSimplified = ChineseChina,

        /// <summary>Same as <see cref="English"/>, named by its code.</summary>
        en = English,

        /// <summary>Same as <see cref="ChineseChina"/>, named by its code.</summary>
        zh = ChineseChina
    }
}
