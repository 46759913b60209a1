/*
 * Lets a signed-in user change their password, with captions chosen by the session language.
 * Page_Load sets the container style and a caption set, then redirects to Default.aspx when
 * Session["utype"] is missing. cmdsave_Click checks the old password first and only then writes
 * the new one. Users whose utype is admin are matched by numeric uid and everyone else by empcode,
 * each through its own pair of TelreVo.BusinessObject calls. Each outcome, including an exception
 * message, is reported in a startup alert.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class empChangepwd : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        if (!IsPostBack)
        {
            if (Database.menutype == "H")
            {
                this.empchangepassword.Attributes.Add("class", "container-fluid");
            }
            else
            {
                this.empchangepassword.Attributes.Add("class", "container");
            }
            // Session returns object, so == is a reference comparison with the literal. An equal
            // string held in a different instance matches no branch, and the captions from the
            // markup stay.
            if (Session["language"] == "English")
            {
                lblChangePassword.Text = "Change Password";
                lblOldPassword.Text = "Old Password";
                lblNewPassword.Text = "New Password";
                cmdsave.Text = "Save";
                cmdcancel.Text = "Cancel";
            }

            else if (Session["language"] == "Thai")
            {
                lblChangePassword.Text = "เปลี่ยนรหัสผ่าน";
              
                lblOldPassword.Text = "รหัสผ่านเก่า";
                lblNewPassword.Text = "รหัสผ่านใหม่";
                cmdsave.Text = "ประหยัด";
                cmdcancel.Text = "ยกเลิก";
            }

            else if (Session["language"] == "Persian")
            {
                lblChangePassword.Text = "تغییر رمز عبور";
                lblOldPassword.Text = "رمز عبور قدیمی";
                lblNewPassword.Text = "رمز عبور جدید";
                cmdsave.Text = "ذخیره";
                cmdcancel.Text = "انصراف";
            }

            else if (Session["language"] == "Arabic")
            {
                lblChangePassword.Text = "تغيير كلمة السر";
                lblOldPassword.Text = "كلمة السر القديمة ";
                lblNewPassword.Text = "كلمة السر الجديدة ";
                cmdsave.Text = "حفظ";
                cmdcancel.Text = "إلغاء";
            }

            else if (Session["language"] == "Turkish")
            {
                lblChangePassword.Text = "Sifre  degistir";
                lblOldPassword.Text = "Eski sifre";
                lblNewPassword.Text = "Yeni sifre";
                cmdsave.Text = "Kayıt etmek";
                cmdcancel.Text = "İptal etmek";
            }
            // The caption setup runs before this check, but the redirect ends the response, so a
            // visitor without utype never sees those captions.
            if (Session["utype"] == null)
            {
                Response.Redirect("Default.aspx");
            }
        }
    }

    protected void cmdsave_Click(object sender, EventArgs e)
    {
        // Checked again on postback because the session may have expired between loading the page
        // and clicking Save.
        if (Session["utype"] == null)
        {
            Response.Redirect("Default.aspx");
            return;
        }
        if (Session["utype"].ToString() == "admin")
        {
            try
            {
                // The old password must match before any change is made; one or more returned rows
                // count as a match. A non-numeric uid throws, and the catch reports the message.
                if (TelreVo.BusinessObject.ValidatePassword(int.Parse(Session["uid"].ToString()),
                    txtOld.Text).Rows.Count > 0)
                {
                    TelreVo.BusinessObject.ChangePassword(txtNew.Text, int.Parse(Session["uid"].ToString()));
                    string script = "<script> alert('" + "Message: " +
                        "Your Password Successfully Changed" +
                        "')</script>";
                    this.Page.RegisterStartupScript("vv", script.ToString());
                }
                else
                {
                    string script = "<script> alert('" + "Error: " +
                        "Your Old Password not matched to database please try again " +
                        "')</script>";
                    this.Page.RegisterStartupScript("vv", script.ToString());
                }

            }
            catch(Exception ex)
            {
                // The exception text is escaped for a JavaScript string literal, so quotes or line
                // breaks in it cannot end the alert call early.
                string script = "<script> alert('" + HttpUtility.JavaScriptStringEncode(ex.Message.ToString()) +
                 " ')</script>";
                this.Page.RegisterStartupScript("vv", script.ToString());
            }
        }
        else
        {
            try
            {
                // Non-admin users are identified by empcode rather than uid, so Session["empcode"]
                // must be set for them. If it is missing, ToString throws and the catch shows the
                // message.
                if (TelreVo.BusinessObject.Select_Emp_ValidatePassword(Session["empcode"].ToString(),
                txtOld.Text).Rows.Count > 0)
                {
                    TelreVo.BusinessObject.Update_EmpPassword(txtNew.Text, Session["empcode"].ToString());
                    string script = "<script> alert('" + "Message: " +
                        "Your Password Successfully Changed" +
                        "')</script>";
                    this.Page.RegisterStartupScript("vv", script.ToString());
                }
                else
                {
                    string script = "<script> alert('" + "Error: " +
                        "Your Old Password not matched to database please try again " +
                        "')</script>";
                    this.Page.RegisterStartupScript("vv", script.ToString());
                }

            }
            catch(Exception ex)
            {
                string script = "<script> alert('" + HttpUtility.JavaScriptStringEncode(ex.Message.ToString()) +
                    " ')</script>";
                this.Page.RegisterStartupScript("vv", script.ToString());
            }
        }
    }
    protected void cmdcancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("welcome.aspx");
    }
}
