using SolnoTix.Services.DataObjects;
using SolnoTix.Services.ClientMessages;

namespace SolnoTix.TerminalModule.Business.Services.ClientMessages
{
    /// <summary>
    /// Represents ClientMessageDTO
    /// </summary>
    public class ClientMessage
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientMessage"/> class.
        /// </summary>
        /// <param name="dto">The <see cref="ClientMessageDTO"/> instance.</param>
        public ClientMessage(ClientMessageDTO dto)
        {
            Id = dto.Id;
            Priority = dto.Priority;
            Message = dto.Message;
            IsMandatory = dto.IsMandatory;
            // Mandatory messages always get the Mandatory image, and ImageUri is then ignored.
            ImageType = IsMandatory ? ClientMessageImageType.Mandatory : GetImageType(dto.ImageUri);

            // This must run after the other assignments. It sets both Headline and
            // IsTextResponseMessage.
            SetHeadline(dto.Headline);
        }

        #endregion

        /// <summary>
        /// Gets the message id.
        /// </summary>
        /// <value>
        /// The id.
        /// </value>
        public int Id { get; private set; }

        /// <summary>
        /// Gets the priority.
        /// </summary>
        /// <value>
        /// The priority.
        /// </value>
        public int Priority { get; private set; }

        /// <summary>
        /// Gets the headline.
        /// </summary>
        /// <value>
        /// The headline.
        /// </value>
        public string Headline { get; private set; }

        /// <summary>
        /// Gets the message.
        /// </summary>
        /// <value>
        /// The message.
        /// </value>
        public string Message { get; private set; }

        /// <summary>
        /// Gets a value indicating whether this instance is mandatory.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is mandatory; otherwise, <c>false</c>.
        /// </value>
        public bool IsMandatory { get; private set; }


        /// <summary>
        /// Gets the type of the message image.
        /// </summary>
        /// <value>
        /// The type of the message image.
        /// </value>
        public ClientMessageImageType ImageType { get; private set; }

        /// <summary>
        /// Gets a value indicating whether this instance is text response message.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is text response message; otherwise, <c>false</c>.
        /// </value>
        public bool IsTextResponseMessage { get; private set; }


        /// <summary>
        /// Gets or sets the text response.
        /// </summary>
        /// <value>
        /// The text response.
        /// </value>
        public string TextResponse { get; set; }

        #region Private Methods

        /// <summary>
        /// A leading '.' marks a message that expects a typed reply, and the dot is removed.
        /// ".Survey" gives "Survey" and true. "." gives "" and true. Null or "" is kept as it is,
        /// with false.
        /// </summary>
        private void SetHeadline(string headline)
        {
            if (!string.IsNullOrEmpty(headline) && headline.Length > 0 && headline[0] == '.')
            {
                Headline = headline.Substring(1);
                IsTextResponseMessage = true;
            }
            else
            {
                Headline = headline;
                IsTextResponseMessage = false;
            }
        }
        /// <summary>
        /// Converts server image uri to <see cref="ClientMessageImageType"/>.
        /// </summary>
        /// <param name="imageUri">The server image uri.</param>
        /// <returns></returns>
        private static ClientMessageImageType GetImageType(string imageUri)
        {
            // The match is exact and case-sensitive. Any other value, null included, maps to
            // Unknown.
            switch (imageUri)
            {
                case "icon_message":
                    return ClientMessageImageType.Message;
                case "icon_account":
                    return ClientMessageImageType.Account;                    
                case "icon_maintenance":
                    return ClientMessageImageType.Maintenance;
                default:
                    return ClientMessageImageType.Unknown;
            }
        }

        #endregion
    }
}
