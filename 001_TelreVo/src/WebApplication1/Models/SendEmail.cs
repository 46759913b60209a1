namespace WebApplication1.Models
{
    /// <summary>
    /// The mail sender that the 019 attendance files call: it sends through the site's SendEmail,
    /// with the SMTP settings of the tenant's Sms_Api row.
    /// </summary>
    public class SendEmail
    {
        public void sendmail_new(string toadd, string link, string sub, string constr)
        {
            new global::SendEmail().sendmailUser(toadd, link, sub, constr);
        }
    }
}
