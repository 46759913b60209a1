public partial class Thanks
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl main135;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.WebControls.Label lblbrand;
    protected global::System.Web.UI.WebControls.Label lblemail;
    protected global::System.Web.UI.WebControls.Label Label3;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl ss4;
    protected global::System.Web.UI.WebControls.Label lblresult;
    protected global::System.Web.UI.WebControls.DataList GridView1;
    protected global::System.Web.UI.WebControls.DataList DataList1;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl printablediv;
    protected global::System.Web.UI.WebControls.Label TXNID;
    protected global::System.Web.UI.WebControls.Label ORDERID;
    protected global::System.Web.UI.WebControls.Label lblamount;
    protected global::System.Web.UI.WebControls.Label Label4;
    protected global::System.Web.UI.WebControls.Label Label5;
    protected global::System.Web.UI.WebControls.Label Label6;
    protected global::System.Web.UI.WebControls.Button btnpayment;
    protected global::System.Web.UI.WebControls.LinkButton LinkButton1;
    protected global::System.Web.UI.WebControls.Button Button1;
}
