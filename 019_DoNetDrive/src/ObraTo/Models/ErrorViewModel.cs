/*
 * Holds the request id for the error view, shown only when set.
 */
namespace ObraTo.Models
{
    public class ErrorViewModel
    {
        public string RequestId { get; set; }

        public bool ShowRequestId => !string.IsNullOrEmpty(RequestId);
    }
}
