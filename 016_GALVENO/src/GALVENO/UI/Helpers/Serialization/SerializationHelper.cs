namespace GALVENO.UI.Helpers.Serialization
{
    using System.Drawing;

    /// <summary>
    /// Экстеншны для сериализации/десериализации данных для DTO сущностей
    /// </summary>
    public static class SerializationHelper
    {
        /// <summary>
        /// Превращает цвет в строку
        /// </summary>
        /// <param name="color">Цвет, необходимый изменить</param>
        /// <returns>Строка с таким форматом: "#FF00ee"</returns>
        public static string ToSerializableString(this Color color)
        {
            // An opaque colour is written as #RRGGBB, anything else as #AARRGGBB. Both forms are
            // read back by ColorTranslator.FromHtml.
            return color.A == 255
                ? "#" + color.R.ToString("X2") + color.G.ToString("X2") + color.B.ToString("X2")
                : "#" + color.A.ToString("X2") + color.R.ToString("X2") + color.G.ToString("X2") + color.B.ToString("X2");
        }

        /// <summary>
        /// Превращает цвет в строку
        /// </summary>
        /// <param name="color">Цвет, необходимый изменить</param>
        /// <returns>Строка с таким форматом: "#FF00ee"</returns>
        public static string ToSerializableString(this Color? color)
        {
            // A null colour becomes an empty string, which ToNullableColor maps back to null.
            return color == null ? string.Empty : ToSerializableString(color.Value);
        }

        /// <summary>
        /// Превращает строку в цвет
        /// </summary>
        /// <param name="value">Цвет, необходимый изменить. Формат строки : "#FF00ee"</param>
        /// <returns>System.Drawing.Color</returns>
        public static Color ToColor(this string value)
        {
            // FromHtml also accepts named colours. A malformed value throws.
            return ColorTranslator.FromHtml(value); 
        }

        /// <summary>
        /// Превращает строку в цвет
        /// </summary>
        /// <param name="value">Цвет, необходимый изменить. Формат строки : "#FF00ee"</param>
        /// <returns>Color?</returns>
        public static Color? ToNullableColor(this string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                return value.ToColor();
            }
            return null;
        }
    }
}
