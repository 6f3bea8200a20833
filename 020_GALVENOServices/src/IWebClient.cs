/*
 * A disposable client that posts name-value form data, either synchronously or as a task, and
 * fetches a page's title.
 */
namespace GALVENO.Services
{
    using System;
    using System.Collections.Specialized;
    using System.Threading.Tasks;

    public interface IWebClient : IDisposable
    {
        Byte[] UploadValues(String address, NameValueCollection data);
        Task<Byte[]> UploadValuesTask(String address, NameValueCollection data);

        Task<string> GetPageTitle(string address);
    }
}
