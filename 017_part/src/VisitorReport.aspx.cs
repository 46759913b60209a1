/*
 * Searches the visitor log. Page_Load fills branch, department, designation and employee lists
 * limited by the session's branch and department permissions, and copies current department and
 * designation names into Visitorinfo. Changing a branch, department or designation selection
 * rebuilds the employee list through bindemployee. Submit turns the dates, text boxes and selected
 * list values into a Visitorinfo query bound to Grid1. The CSV export reruns Submit and writes the
 * grid's text as comma-separated lines.
 */
using System;
using System.Net.Mail;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Text;
using TelreVo;
public partial class VisitorReport : System.Web.UI.Page
{
 protected void Page_Load(object sender, EventArgs e)
   {
     
       // Set on every request from the SqlConnFkWeb connection string, before any handler runs.
       Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
       if (!IsPostBack)
       {
           
           Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
           // A missing or empty Branch_per becomes "0", and is stored back when missing, so the
           // branch IN lists below always get a value.
           string BranchPermission = "";
           if (Session["Branch_per"] != null)
           {
               BranchPermission = Session["Branch_per"].ToString();
               if (BranchPermission.Length == 0)
               {
                   BranchPermission = "0";
               }
           }
           else
           {
               Session["Branch_per"]= "0";
               BranchPermission = "0";
           }

           System.Data.DataTable branches = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select  branchid,branch_name   from  mst_Branch where   BranchId in(" + BranchPermission + ") order by branch_name");
           cbobranch.DataSource = branches;
           // Each list takes its text from column 1 and its value from column 0 of the result.
           cbobranch.DataTextField = branches.Columns[1].ToString();
           cbobranch.DataValueField = branches.Columns[0].ToString();
           cbobranch.DataBind();

           // The departments offered are those that have employees in a permitted branch and are
           // also in Session["Department_per"].
           System.Data.DataTable departments = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select Distinct * from dbo.mst_Department  where Deptid in(Select Distinct DeptID  from dbo.mst_employee Where  BranchId in(" + BranchPermission + "))  and  Deptid in(" + Session["Department_per"].ToString() + ") order by dept_name");
           cbodepartment.DataSource = departments;
           cbodepartment.DataTextField = departments.Columns[1].ToString();
           cbodepartment.DataValueField = departments.Columns[0].ToString();
           cbodepartment.DataBind();
           DataTable designations = BusinessObject.SelectMst_DesignationList();
           cbodesignation.DataSource = designations;
           cbodesignation.DataValueField = designations.Columns[0].ToString();
           cbodesignation.DataTextField = designations.Columns[1].ToString();
           cbodesignation.DataBind();
           System.Data.DataTable employees = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select  empid,empname+'/'+empcode as empname from  mst_employee   where   BranchId in(" + BranchPermission + ")  and  Deptid in(" + Session["Department_per"].ToString() + ") order by Empname ");
           cboemployee.DataSource = employees;
           cboemployee.DataTextField = employees.Columns[1].ToString();
           cboemployee.DataValueField = employees.Columns[0].ToString();
           cboemployee.DataBind();
           // Refreshes the name copies Dept_Names and desig_names in Visitorinfo from the
           // department and designation tables by id. A failure here is ignored, so the page still
           // loads.
           try
           {
               Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), "Update   Visitorinfo  set       Dept_Names = dept.Dept_Name  from Visitorinfo emp  INNER JOIN  Mst_department dept on emp.deptid=dept.deptid ");
               Database.ExecuteText(HttpContext.Current.Session["con"].ToString(), " Update   Visitorinfo  set       desig_names = dept.desig_name  from Visitorinfo emp  INNER JOIN  Mst_designation dept on emp.desigid=dept.desigid  ");
           }
           catch (Exception e1)
           {
           }
       }
    }

 /// <summary>
 /// Guards the IN lists: only values that long.TryParse accepts are added, so "12" passes and "12)"
 /// does not. With the default integer style, a sign and surrounding whitespace are also accepted.
 /// </summary>
 private static bool IsNumericId(string value)
   {
       long id;
       return long.TryParse(value, out id);
   }

 /// <summary>
 /// Rebuilds cboemployee from the current branch, department and designation selections, on top of
 /// the session permissions. With nothing selected it lists every permitted employee, as Page_Load
 /// does.
 /// </summary>
 private void bindemployee()
   {
       string branchchecked = "";
       string BrnCheck = "";
       string departmentchecked = "";
       string Deptcheck = "";
       string desigchecked = "";
       string desigcheck = "";
       foreach (System.Web.UI.WebControls.ListItem item in cbobranch.Items)
       {
           if (item.Selected && IsNumericId(item.Value))
           {
               item.Value.ToString();
               branchchecked = branchchecked + item.Value + ",";
           }
       }
       // Selected values are joined with commas and the last comma is removed. Values 3 and 7 give
       // "3,7," then "3,7", producing "  and Branchid in( 3,7) ". No selection leaves the clause
       // empty.
       if (branchchecked.Length > 0)
       {
           branchchecked = branchchecked.Remove(branchchecked.Length - 1);
           BrnCheck = "  and Branchid in( " + branchchecked + ") ";
       }


       foreach (System.Web.UI.WebControls.ListItem item in cbodepartment.Items)
       {
           if (item.Selected && IsNumericId(item.Value))
           {
               item.Value.ToString();
               departmentchecked = departmentchecked + item.Value + ",";
           }
       }
       if (departmentchecked.Length > 0)
       {
           departmentchecked = departmentchecked.Remove(departmentchecked.Length - 1);
           Deptcheck = "  and deptid in( " + departmentchecked + ") ";
       }

       foreach (System.Web.UI.WebControls.ListItem item in cbodesignation.Items)
       {
           if (item.Selected && IsNumericId(item.Value))
           {
               item.Value.ToString();
               desigchecked = desigchecked + item.Value + ",";
           }
       }
       if (desigchecked.Length > 0)
       {
           desigchecked = desigchecked.Remove(desigchecked.Length - 1);
           desigcheck = "  and Desigid in( " + desigchecked + ") ";
       }

       string filter = BrnCheck + "  " + Deptcheck + " " + desigcheck + " ";


       // The same Branch_per defaulting as in Page_Load is repeated here because this runs on
       // postbacks.
       string BranchPermission = "";
       if (Session["Branch_per"] != null)
       {
           BranchPermission = Session["Branch_per"].ToString();
           if (BranchPermission.Length == 0)
           {
               BranchPermission = "0";
           }
       }
       else
       {
           Session["Branch_per"] = "0";
           BranchPermission = "0";
       }

       System.Data.DataTable employees = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "Select  empid,empname+'/'+empcode as empname from  mst_employee   where   BranchId in(" + BranchPermission + ")  " + filter + "   and  Deptid in(" + Session["Department_per"].ToString() + ") order by Empname ");
       cboemployee.DataSource = employees;
       cboemployee.DataTextField = employees.Columns[1].ToString();
       cboemployee.DataValueField = employees.Columns[0].ToString();
       cboemployee.DataBind();
   }
 /// <summary>
 /// Runs the visitor search and binds Grid1. Any exception, such as a date box shorter than ten
 /// characters, ends in a generic input alert with the grid unchanged.
 /// </summary>
 protected void Submit(object sender, EventArgs e)
   {
       try
       {
           Database._WF_APPLICATION = ConfigurationManager.ConnectionStrings["SqlConnFkWeb"].ConnectionString;
           string Contactno = "";
           string CompanyName = "";
           // Contact number and company are substring matches through LIKE '%text%', with single
           // quotes doubled inside the literal.
           if (txtContactNumber.Text.Trim().Length > 0)
           {
               Contactno = " And   ContactNumber like '%" + txtContactNumber.Text.Trim().Replace("'", "''") + "%' ";
           }

           if (txtcompanyname.Text.Trim().Length > 0)
           {
               CompanyName = " And   VisitorCompany like '%" + txtcompanyname.Text.Trim().Replace("'", "''") + "%' ";
           }
           
           // Dates are expected as dd/MM/yyyy text. Characters 7-10, 4-5 and 1-2 are reordered
           // into yyyyMMdd, matching style 112 of intime in the query, so the string BETWEEN
           // covers both whole days.
           string FromDate = (txtfromdate.Text.Substring(6, 4) + txtfromdate.Text.Substring(3, 2) + txtfromdate.Text.Substring(0, 2)).Replace("'", "''");
           string toDate = (txttodate.Text.Substring(6, 4) + txttodate.Text.Substring(3, 2) + txttodate.Text.Substring(0, 2)).Replace("'", "''");
           string branchchecked = "";
           string BrnCheck = "";
           string departmentchecked = "";
           string Deptcheck = "";
           string desigchecked = "";
           string desigcheck = "";
           string empchecked = "";
           string empcheck = "";
           foreach (System.Web.UI.WebControls.ListItem item in cbobranch.Items)
           {
               if (item.Selected && IsNumericId(item.Value))
               {
                   item.Value.ToString();
                   branchchecked = branchchecked + item.Value + ",";
               }
           }
           if (branchchecked.Length > 0)
           {
               branchchecked = branchchecked.Remove(branchchecked.Length - 1);
               BrnCheck = "  and Branchid in( " + branchchecked + ") ";
           }
           foreach (System.Web.UI.WebControls.ListItem item in cbodepartment.Items)
           {
               if (item.Selected && IsNumericId(item.Value))
               {
                   item.Value.ToString();
                   departmentchecked = departmentchecked + item.Value + ",";
               }
           }
           if (departmentchecked.Length > 0)
           {
               departmentchecked = departmentchecked.Remove(departmentchecked.Length - 1);
               Deptcheck = "  and deptid in( " + departmentchecked + ") ";
           }
           foreach (System.Web.UI.WebControls.ListItem item in cbodesignation.Items)
           {
               if (item.Selected && IsNumericId(item.Value))
               {
                   item.Value.ToString();
                   desigchecked = desigchecked + item.Value + ",";
               }
           }
           if (desigchecked.Length > 0)
           {
               desigchecked = desigchecked.Remove(desigchecked.Length - 1);
               desigcheck = "  and Desigid in( " + desigchecked + ") ";
           }
           // Unlike the other lists, selected employees are matched against the tomeetid column of
           // Visitorinfo.
           foreach (System.Web.UI.WebControls.ListItem item in cboemployee.Items)
           {
               if (item.Selected && IsNumericId(item.Value))
               {
                   item.Value.ToString();
                    empchecked = empchecked + item.Value + ",";
               }
           }
           if (empchecked.Length > 0)
           {
               empchecked = empchecked.Remove(empchecked.Length - 1);
               empcheck = "  and tomeetid in( " + empchecked + ") ";
           }
           // The image folder is named after the database in the session connection string. Each
           // row's id column becomes a path like ~/VisitorImage/<catalog>/<id>.Jpg, built inside
           // the SQL.
           SqlConnectionStringBuilder con = new SqlConnectionStringBuilder(HttpContext.Current.Session["con"].ToString());
           string clientid = con.InitialCatalog;
           string path = "~/VisitorImage/" + clientid + "";
      
           // InTime and Outtime come back as text in style 109, and rows are ordered newest first
           // by numeric id.
           DataTable dt = Database.ExecuteTextDataTable(HttpContext.Current.Session["con"].ToString(), "select '"+path+"/'+cast(id as Nvarchar(10))+'.Jpg' as id , visitorname, ContactNumber,VisitorCompany,visitper,Dept_Names,ToMeet,CONVERT(VARCHAR(26), InTime, 109) as InTime,CONVERT(VARCHAR(26), Outtime, 109) as Outtime  from  Visitorinfo where   convert(char(10),intime,112) between '" + FromDate + "'  and  '" + toDate +"'" +"  " + Contactno + CompanyName + "  " + BrnCheck + " "+Deptcheck +" " + desigcheck + " " + empcheck + "  order by cast( id as int) desc  ");
           Grid1.DataSource = dt;
           Grid1.DataBind();
           Grid1.ShowHeader = true;
           Grid1.EmptyDataText = "No Data Found";
       }
       catch (Exception ex)
       {
           string script = "<script> alert('Message: Please check your input')</script>";
           Page.RegisterStartupScript("vv", script.ToString());
       }
   }

 protected void csvexport(object sender, EventArgs e)
   {        
       ExportGridToCSV();
   }

 /// <summary>
 /// Writes the CSV straight to the response. Paging is switched off and Submit is rerun so that
 /// Grid1 holds every matching row. Header texts and then cell texts are written with a comma after
 /// each value and CRLF after each line.
 /// </summary>
 private void ExportGridToCSV()
 {

     Response.Clear();

     Response.Buffer = true;

     Response.AddHeader("content-disposition",
      "attachment;filename=Report.csv");

     Response.Charset = "";

     Response.ContentType = "application/text";
     Grid1.AllowPaging = false;
     Submit(null, EventArgs.Empty);

     StringBuilder csv = new StringBuilder();
     for (int k = 0; k < Grid1.Columns.Count; k++)
     {
         csv.Append(Grid1.Columns[k].HeaderText + ",");
     }
     csv.Append("\r\n");
     for (int i = 0; i < Grid1.Rows.Count; i++)
     {
         for (int k = 0; k < Grid1.Columns.Count; k++)
         {
             // Cells are HTML-decoded after removing &nbsp;, which GridView renders for empty
             // values, so blank cells export as empty fields.
             csv.Append(System.Web.HttpUtility.HtmlDecode(Grid1.Rows[i].Cells[k].Text.Replace("&nbsp;", "")) + ",");
         }
         csv.Append("\r\n");
     }

     Response.Output.Write(csv.ToString());
     Response.Flush();
     // Response.End stops the page here, so no page markup is appended to the file.
     Response.End();
 }


 
 /// <summary>
 /// Branch, department and designation changes all narrow the employee list; the employee list's
 /// own change handler does nothing.
 /// </summary>
 protected void cbobranch_SelectedIndexChanged(object sender, EventArgs e)
     {
         bindemployee();
     }
 protected void cbodesignation_SelectedIndexChanged(object sender, EventArgs e)
     {
         bindemployee();
     }
    
 protected void cboemployee_SelectedIndexChanged(object sender, EventArgs e)
     {
     }

 protected void cbodepartment_SelectedIndexChanged(object sender, EventArgs e)
     {
         bindemployee();
     }
 protected void Button1_Click(object sender, EventArgs e)
     {
      
     }


 
 
 
 protected void Button1_Click1(object sender, EventArgs e)
 {
     Response.Redirect("vtms.aspx");
 }
}
