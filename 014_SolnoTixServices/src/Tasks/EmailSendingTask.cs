namespace SolnoTix.Services.Tasks
{
    using System;
    using System.Collections.Generic;
    using System.Net.Mail;
    using System.Threading;
    using IxneDor.Logging;

    /// <summary>
    /// Sends one e-mail through the SMTP server, sender and recipient configured for the
    /// application (system.net/mailSettings in the application configuration), so no server
    /// address is written in the code.
    /// </summary>
    public class EmailSendingTask : RequestBase<CancellableTaskResult>
    {
        public EmailSendingTask(ILogger loggerFacade)
            : base(loggerFacade)
        {
        }

        /// <summary>
        /// The recipient; when empty, the configured default sender's address is used.
        /// </summary>
        public string To { get; set; }

        public string Subject { get; set; }

        public string Body { get; set; }

        public bool IsHtml { get; set; }

        public List<Attachment> Attachment { get; } = new List<Attachment>();

        public CancellationToken CancellationToken { get; set; }

        /// <summary>
        /// A failure is reported in the result's Error, not thrown.
        /// </summary>
        protected override CancellableTaskResult GetResult()
        {
            if (CancellationToken.IsCancellationRequested)
            {
                return new CancellableTaskResult(null, true);
            }

            try
            {
                using (var client = new SmtpClient())
                using (var message = new MailMessage())
                {
                    if (!string.IsNullOrEmpty(To))
                    {
                        message.To.Add(To);
                    }
                    else if (message.From != null)
                    {
                        message.To.Add(message.From);
                    }

                    message.Subject = Subject;
                    message.Body = Body;
                    message.IsBodyHtml = IsHtml;
                    Attachment.ForEach(message.Attachments.Add);
                    client.Send(message);
                }

                return new CancellableTaskResult(null, false);
            }
            catch (Exception e)
            {
                Logger.Warning(e.ToString());
                return new CancellableTaskResult(e.Message, CancellationToken.IsCancellationRequested);
            }
        }
    }
}
