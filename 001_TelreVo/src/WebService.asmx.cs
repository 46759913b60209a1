/*
 * Supplies name/value arrays for AjaxControlToolkit cascading drop-downs through an ASP.NET script
 * web service. Most methods load a DataTable from TelreVo.BusinessObject and turn each row into
 * one pair, with column 1 as the shown text and column 0 as the value, keeping row order.
 * BindCompany and BindBranch instead run their own SQL on the connection string in Session["con"],
 * limited to the ids held in Session["Company_per"] and Session["Branch_per"], which must be in
 * session before either is called. ToIdList reduces those id lists to numeric entries before they
 * are spliced into IN clauses. BindBranch also reads the parent drop-down's "Company" selection,
 * so it serves a child list under a company list.
 */
using AjaxControlToolkit;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

/// <summary>
/// ScriptService lets ASP.NET AJAX client script call these methods with JSON. The
/// CascadingDropDown extender calls its service method this way.
/// </summary>
[System.Web.Services.WebService(Namespace = "http://tempuri.org/")]
[System.Web.Services.WebServiceBinding(ConformsTo = System.Web.Services.WsiProfiles.BasicProfile1_1)]
[System.Web.Script.Services.ScriptService]
public class WebService : System.Web.Services.WebService
{

    /// <summary>
    /// ASMX builds a new instance for each call, so no fields carry data between requests; anything
    /// that must persist is kept in Session.
    /// </summary>
    public WebService()
    {
    }

    // Keeps only numeric ids from a comma separated list before it goes into an IN clause.
    private static string ToIdList(string ids)
    {
        // Splits on commas, trims each piece and keeps only pieces that long.TryParse accepts,
        // then rejoins them. For example, "12, abc,7,,3" splits into "12", " abc", "7", "" and
        // "3", and becomes "12,7,3". Values out of long range are dropped, signed values such as
        // "-5" are kept, an empty input gives "", and a null input throws.
        return string.Join(",", ids.Split(',').Select(id => id.Trim()).Where(id => { long number; return long.TryParse(id, out number); }));
    }

    /// <summary>
    /// Every method below takes the two parameters CascadingDropDown passes; only BindBranch reads
    /// knownCategoryValues, and none reads category.
    /// </summary>
    [System.Web.Services.WebMethod(EnableSession = true)]
    public AjaxControlToolkit.CascadingDropDownNameValue[] SelectCompanyList(string knownCategoryValues, string category)
    {
        // The table's first two columns are read by position, so their order (id, then name) is
        // what this mapping relies on.
        DataTable dtbl = TelreVo.BusinessObject.SelectMst_CompanyList();
        List<AjaxControlToolkit.CascadingDropDownNameValue> ddlRecords = new List<CascadingDropDownNameValue>();

        // An empty table yields an empty array, which leaves the drop-down with no items.
        for (int i = 0; i < dtbl.Rows.Count; i++)
        {
            String ddltext = dtbl.Rows[i][1].ToString();
            String ddlvalue = dtbl.Rows[i][0].ToString();
            ddlRecords.Add(new AjaxControlToolkit.CascadingDropDownNameValue(ddltext, ddlvalue));
        }
        return ddlRecords.ToArray();
    }
  //Bind Company Based on Login Person
    [System.Web.Services.WebMethod(Description = "Per session Hit Counter", EnableSession = true)]
    public AjaxControlToolkit.CascadingDropDownNameValue[] BindCompany(string knownCategoryValues, string category)
    {
        // Reads the permitted company ids from session; if the key is missing, ToString on null
        // throws before any query runs. For example, "1, 4,x" becomes "1,4".
        string companyIds = ToIdList(Session["Company_per"].ToString());
        // With no numeric id left, the query would end in "in()", which SQL Server rejects, so an
        // empty array is returned instead.
        if (companyIds.Length == 0)
            return new AjaxControlToolkit.CascadingDropDownNameValue[0];
        // Only ids that passed ToIdList reach the SQL text. Results are ordered by CompanyId and
        // read by column name, so column order in Mst_Company does not matter here.
        DataTable dtbl = Database.ExecuteTextDataTable(Session["con"].ToString(), " SELECT CompanyId,CompanyName  FROM [Mst_Company]  where companyId in(" + companyIds+") Order by [CompanyId] "); 
        List<AjaxControlToolkit.CascadingDropDownNameValue> ddlRecords = new List<CascadingDropDownNameValue>();

        for (int i = 0; i < dtbl.Rows.Count; i++)
        {
            // Value and text are taken from named columns, unlike the position-based reads in the
            // catalogue methods.
            String ddlvalue = dtbl.Rows[i]["CompanyId"].ToString();
            String ddltext = dtbl.Rows[i]["CompanyName"].ToString();
            ddlRecords.Add(new AjaxControlToolkit.CascadingDropDownNameValue(ddltext, ddlvalue));
        }
        return ddlRecords.ToArray();
    }

    //  Bind Branch based on Login Person
  [System.Web.Services.WebMethod(Description = "Per session Hit Counter", EnableSession = true)]
    public AjaxControlToolkit.CascadingDropDownNameValue[] BindBranch(string knownCategoryValues, string category)
    {
        DataTable dtbl;

        // knownCategoryValues holds the parent selections as "category:value;" pairs, so
        // "Company:3;" gives 3 here. A value that is not an integer makes Convert.ToInt32 throw.
        int Company_Id = Convert.ToInt32( (CascadingDropDown.ParseKnownCategoryValuesString(knownCategoryValues)["Company"]));
        // The connection string is held as object and converted only when each query runs, so a
        // missing "con" key throws at that point.
        Object connstr = Session["con"];
        string branchIds = ToIdList(Session["Branch_per"].ToString());
        // Same empty-list guard as BindCompany, applied before the company branch, so a user with
        // no permitted branches always gets an empty list.
        if (branchIds.Length == 0)
            return new AjaxControlToolkit.CascadingDropDownNameValue[0];

        // A company value of 0 returns every permitted branch across companies; any other value
        // also filters by CompanyID.
        if (Company_Id == 0)
        {
            // Distinct and the ordering by Branchid apply only to this unfiltered case.
            dtbl = Database.ExecuteTextDataTable(connstr.ToString(), "Select Distinct Branchid,Branch_Name from Mst_Branch where BranchId in(" + branchIds + ") order By Branchid ");
            List<AjaxControlToolkit.CascadingDropDownNameValue> ddlRecords = new List<CascadingDropDownNameValue>();

            for (int i = 0; i < dtbl.Rows.Count; i++)
            {
                String ddltext = dtbl.Rows[i]["Branch_Name"].ToString();
                String ddlvalue = dtbl.Rows[i]["Branchid"].ToString();
                ddlRecords.Add(new AjaxControlToolkit.CascadingDropDownNameValue(ddltext, ddlvalue));
            }
            return ddlRecords.ToArray();
        }
        else
        {
            // Company_Id is an int, so only digits and a possible minus sign reach the SQL text.
            // This query has no ORDER BY, so rows come in whatever order the database returns.
            dtbl = Database.ExecuteTextDataTable(connstr.ToString(), "Select * from Mst_Branch  where CompanyID=" + Company_Id + " And BranchId in(" + branchIds + ")");
            List<AjaxControlToolkit.CascadingDropDownNameValue> ddlRecords = new List<CascadingDropDownNameValue>();

            for (int i = 0; i < dtbl.Rows.Count; i++)
            {
                // With "Select *", positions 0 and 1 are the first two columns of Mst_Branch, so
                // this mapping depends on that table keeping id then name in those places.
                String ddlvalue = dtbl.Rows[i][0].ToString();
                String ddltext = dtbl.Rows[i][1].ToString();
                ddlRecords.Add(new AjaxControlToolkit.CascadingDropDownNameValue(ddltext, ddlvalue));
            }
            return ddlRecords.ToArray();
        }
    }

    /// <summary>
    /// Department pairs, with column 1 as text and column 0 as value, in the order the business
    /// layer returns.
    /// </summary>
    [System.Web.Services.WebMethod(EnableSession = true)]
    public AjaxControlToolkit.CascadingDropDownNameValue[] SelectDepartmentList(string knownCategoryValues, string category)
    {
        DataTable dtbl = TelreVo.BusinessObject.SelectMst_DepartmentList();
        List<AjaxControlToolkit.CascadingDropDownNameValue> ddlRecords = new List<CascadingDropDownNameValue>();

        for (int i = 0; i < dtbl.Rows.Count; i++)
        {
            String ddltext = dtbl.Rows[i][1].ToString();
            String ddlvalue = dtbl.Rows[i][0].ToString();
            ddlRecords.Add(new AjaxControlToolkit.CascadingDropDownNameValue(ddltext, ddlvalue));
        }
        return ddlRecords.ToArray();
    }
    /// <summary>
    /// Lists all branches from the business layer with no session filtering, unlike BindBranch.
    /// </summary>
    [System.Web.Services.WebMethod(EnableSession = true)]
    public AjaxControlToolkit.CascadingDropDownNameValue[] SelectBranchList(string knownCategoryValues, string category)
    {
        DataTable dtbl = TelreVo.BusinessObject.SelectMst_BranchList();
        List<AjaxControlToolkit.CascadingDropDownNameValue> ddlRecords = new List<CascadingDropDownNameValue>();

        for (int i = 0; i < dtbl.Rows.Count; i++)
        {
            String ddltext = dtbl.Rows[i][1].ToString();
            String ddlvalue = dtbl.Rows[i][0].ToString();
            ddlRecords.Add(new AjaxControlToolkit.CascadingDropDownNameValue(ddltext, ddlvalue));
        }
        return ddlRecords.ToArray();
    }
    /// <summary>
    /// Bank pairs mapped the same way; an empty table gives an empty array.
    /// </summary>
    [System.Web.Services.WebMethod(EnableSession = true)]
    public AjaxControlToolkit.CascadingDropDownNameValue[] SelectBankList(string knownCategoryValues, string category)
    {
        DataTable dtbl = TelreVo.BusinessObject.SelectMst_BankList();
        List<AjaxControlToolkit.CascadingDropDownNameValue> ddlRecords = new List<CascadingDropDownNameValue>();

        for (int i = 0; i < dtbl.Rows.Count; i++)
        {
            String ddltext = dtbl.Rows[i][1].ToString();
            String ddlvalue = dtbl.Rows[i][0].ToString();
            ddlRecords.Add(new AjaxControlToolkit.CascadingDropDownNameValue(ddltext, ddlvalue));
        }
        return ddlRecords.ToArray();
    }
    /// <summary>
    /// Grade pairs, with column 1 as text and column 0 as value.
    /// </summary>
    [System.Web.Services.WebMethod(EnableSession = true)]
    public AjaxControlToolkit.CascadingDropDownNameValue[] SelectGradeList(string knownCategoryValues, string category)
    {
        DataTable dtbl = TelreVo.BusinessObject.SelectMst_GradeList();
        List<AjaxControlToolkit.CascadingDropDownNameValue> ddlRecords = new List<CascadingDropDownNameValue>();

        for (int i = 0; i < dtbl.Rows.Count; i++)
        {
            String ddltext = dtbl.Rows[i][1].ToString();
            String ddlvalue = dtbl.Rows[i][0].ToString();
            ddlRecords.Add(new AjaxControlToolkit.CascadingDropDownNameValue(ddltext, ddlvalue));
        }
        return ddlRecords.ToArray();
    }
    /// <summary>
    /// Employment type pairs mapped by column position.
    /// </summary>
    [System.Web.Services.WebMethod(EnableSession = true)]
    public AjaxControlToolkit.CascadingDropDownNameValue[] SelectEmploymentTypeList(string knownCategoryValues, string category)
    {
        DataTable dtbl = TelreVo.BusinessObject.SelectMst_EmploymentTypeList();
        List<AjaxControlToolkit.CascadingDropDownNameValue> ddlRecords = new List<CascadingDropDownNameValue>();

        for (int i = 0; i < dtbl.Rows.Count; i++)
        {
            String ddltext = dtbl.Rows[i][1].ToString();
            String ddlvalue = dtbl.Rows[i][0].ToString();
            ddlRecords.Add(new AjaxControlToolkit.CascadingDropDownNameValue(ddltext, ddlvalue));
        }
        return ddlRecords.ToArray();
    }
    /// <summary>
    /// Designation pairs; the method name's spelling is part of the name client pages call, so it
    /// must match exactly.
    /// </summary>
    [System.Web.Services.WebMethod(EnableSession = true)]
    public AjaxControlToolkit.CascadingDropDownNameValue[] SelectDesigntionList(string knownCategoryValues, string category)
    {
        DataTable dtbl = TelreVo.BusinessObject.SelectMst_DesignationList();
        List<AjaxControlToolkit.CascadingDropDownNameValue> ddlRecords = new List<CascadingDropDownNameValue>();

        for (int i = 0; i < dtbl.Rows.Count; i++)
        {
            String ddltext = dtbl.Rows[i][1].ToString();
            String ddlvalue = dtbl.Rows[i][0].ToString();
            ddlRecords.Add(new AjaxControlToolkit.CascadingDropDownNameValue(ddltext, ddlvalue));
        }
        return ddlRecords.ToArray();
    }
    /// <summary>
    /// Loads its rows from SelectMst_LeaveTypeList and maps them by position.
    /// </summary>
    [System.Web.Services.WebMethod(EnableSession = true)]
    public AjaxControlToolkit.CascadingDropDownNameValue[] SelectHolidayList(string knownCategoryValues, string category)
    {
        DataTable dtbl = TelreVo.BusinessObject.SelectMst_LeaveTypeList();
        List<AjaxControlToolkit.CascadingDropDownNameValue> ddlRecords = new List<CascadingDropDownNameValue>();

        for (int i = 0; i < dtbl.Rows.Count; i++)
        {
            String ddltext = dtbl.Rows[i][1].ToString();
            String ddlvalue = dtbl.Rows[i][0].ToString();
            ddlRecords.Add(new AjaxControlToolkit.CascadingDropDownNameValue(ddltext, ddlvalue));
        }
        return ddlRecords.ToArray();
    }
    /// <summary>
    /// Shift pairs from SelectMst_ShiftList, mapped by column position.
    /// </summary>
    [System.Web.Services.WebMethod(EnableSession = true)]
    public AjaxControlToolkit.CascadingDropDownNameValue[] SelectShiftDetailList(string knownCategoryValues, string category)
    {
        DataTable dtbl = TelreVo.BusinessObject.SelectMst_ShiftList();
        List<AjaxControlToolkit.CascadingDropDownNameValue> ddlRecords = new List<CascadingDropDownNameValue>();

        for (int i = 0; i < dtbl.Rows.Count; i++)
        {
            String ddltext = dtbl.Rows[i][1].ToString();
            String ddlvalue = dtbl.Rows[i][0].ToString();
            ddlRecords.Add(new AjaxControlToolkit.CascadingDropDownNameValue(ddltext, ddlvalue));
        }
        return ddlRecords.ToArray();
    }
    /// <summary>
    /// Section pairs, with column 1 as text and column 0 as value.
    /// </summary>
    [System.Web.Services.WebMethod(EnableSession = true)]
    public AjaxControlToolkit.CascadingDropDownNameValue[] SelectSectionList(string knownCategoryValues, string category)
    {
        DataTable dtbl = TelreVo.BusinessObject.SelectMst_SectionList();
        List<AjaxControlToolkit.CascadingDropDownNameValue> ddlRecords = new List<CascadingDropDownNameValue>();

        for (int i = 0; i < dtbl.Rows.Count; i++)
        {
            String ddltext = dtbl.Rows[i][1].ToString();
            String ddlvalue = dtbl.Rows[i][0].ToString();
            ddlRecords.Add(new AjaxControlToolkit.CascadingDropDownNameValue(ddltext, ddlvalue));
        }
        return ddlRecords.ToArray();
    }
    /// <summary>
    /// Leave type pairs; SelectMst_Leave_Name reads the same source, so both return the same pairs
    /// for the same data.
    /// </summary>
    [System.Web.Services.WebMethod(EnableSession = true)]
    public AjaxControlToolkit.CascadingDropDownNameValue[] SelectLeaveTYpeList(string knownCategoryValues, string category)
    {
        DataTable dtbl = TelreVo.BusinessObject.SelectMst_LeaveTypeList();
        List<AjaxControlToolkit.CascadingDropDownNameValue> ddlRecords = new List<CascadingDropDownNameValue>();

        for (int i = 0; i < dtbl.Rows.Count; i++)
        {
            String ddltext = dtbl.Rows[i][1].ToString();
            String ddlvalue = dtbl.Rows[i][0].ToString();
            ddlRecords.Add(new AjaxControlToolkit.CascadingDropDownNameValue(ddltext, ddlvalue));
        }
        return ddlRecords.ToArray();
    }
    /// <summary>
    /// Shift type pairs from Select_ShifttypeList.
    /// </summary>
    [System.Web.Services.WebMethod(EnableSession = true)]
    public AjaxControlToolkit.CascadingDropDownNameValue[] SelectShiftTypeList(string knownCategoryValues, string category)
    {
        DataTable dtbl = TelreVo.BusinessObject.Select_ShifttypeList();
        List<AjaxControlToolkit.CascadingDropDownNameValue> ddlRecords = new List<CascadingDropDownNameValue>();

        for (int i = 0; i < dtbl.Rows.Count; i++)
        {
            String ddltext = dtbl.Rows[i][1].ToString();
            String ddlvalue = dtbl.Rows[i][0].ToString();
            ddlRecords.Add(new AjaxControlToolkit.CascadingDropDownNameValue(ddltext, ddlvalue));
        }
        return ddlRecords.ToArray();
    }
    /// <summary>
    /// Maps Select_weekdaysList rows to pairs by column position, the same as its neighbours.
    /// </summary>
    public AjaxControlToolkit.CascadingDropDownNameValue[] SelectweekdaysList(string knownCategoryValues, string category)
    {
        DataTable dtbl = TelreVo.BusinessObject.Select_weekdaysList();
        List<AjaxControlToolkit.CascadingDropDownNameValue> ddlRecords = new List<CascadingDropDownNameValue>();

        for (int i = 0; i < dtbl.Rows.Count; i++)
        {
            String ddltext = dtbl.Rows[i][1].ToString();
            String ddlvalue = dtbl.Rows[i][0].ToString();
            ddlRecords.Add(new AjaxControlToolkit.CascadingDropDownNameValue(ddltext, ddlvalue));
        }
        return ddlRecords.ToArray();
    }
    /// <summary>
    /// Weekday name pairs from Select_weekdayNamesList.
    /// </summary>
    [System.Web.Services.WebMethod(EnableSession = true)]
    public AjaxControlToolkit.CascadingDropDownNameValue[] SelectweekdayNamesList(string knownCategoryValues, string category)
    {
        DataTable dtbl = TelreVo.BusinessObject.Select_weekdayNamesList();
        List<AjaxControlToolkit.CascadingDropDownNameValue> ddlRecords = new List<CascadingDropDownNameValue>();

        for (int i = 0; i < dtbl.Rows.Count; i++)
        {
            String ddltext = dtbl.Rows[i][1].ToString();
            String ddlvalue = dtbl.Rows[i][0].ToString();
            ddlRecords.Add(new AjaxControlToolkit.CascadingDropDownNameValue(ddltext, ddlvalue));
        }
        return ddlRecords.ToArray();
    }


    /// <summary>
    /// Pairs from Select_IIWOtypeList, with column 1 as text and column 0 as value.
    /// </summary>
    [System.Web.Services.WebMethod(EnableSession = true)]
    public AjaxControlToolkit.CascadingDropDownNameValue[] SelectIIWOtypeList(string knownCategoryValues, string category)
    {
        DataTable dtbl = TelreVo.BusinessObject.Select_IIWOtypeList();
        List<AjaxControlToolkit.CascadingDropDownNameValue> ddlRecords = new List<CascadingDropDownNameValue>();

        for (int i = 0; i < dtbl.Rows.Count; i++)
        {
            String ddltext = dtbl.Rows[i][1].ToString();
            String ddlvalue = dtbl.Rows[i][0].ToString();
            ddlRecords.Add(new AjaxControlToolkit.CascadingDropDownNameValue(ddltext, ddlvalue));
        }
        return ddlRecords.ToArray();
    }
    /// <summary>
    /// Office time pairs from SelectMst_EmpOfficeTimeList.
    /// </summary>
    [System.Web.Services.WebMethod(EnableSession = true)]
    public AjaxControlToolkit.CascadingDropDownNameValue[] SelectMst_EmpOfficeTimeList(string knownCategoryValues, string category)
    {
        DataTable dtbl = TelreVo.BusinessObject.SelectMst_EmpOfficeTimeList();
        List<AjaxControlToolkit.CascadingDropDownNameValue> ddlRecords = new List<CascadingDropDownNameValue>();

        for (int i = 0; i < dtbl.Rows.Count; i++)
        {
            String ddltext = dtbl.Rows[i][1].ToString();
            String ddlvalue = dtbl.Rows[i][0].ToString();
            ddlRecords.Add(new AjaxControlToolkit.CascadingDropDownNameValue(ddltext, ddlvalue));
        }
        return ddlRecords.ToArray();
    }
    /// <summary>
    /// Machine type pairs from SelectMst_MachineTypeList.
    /// </summary>
    [System.Web.Services.WebMethod(EnableSession = true)]
    public AjaxControlToolkit.CascadingDropDownNameValue[] SelectMst_MachineTypeList(string knownCategoryValues, string category)
    {
        DataTable dtbl = TelreVo.BusinessObject.SelectMst_MachineTypeList();
        List<AjaxControlToolkit.CascadingDropDownNameValue> ddlRecords = new List<CascadingDropDownNameValue>();

        for (int i = 0; i < dtbl.Rows.Count; i++)
        {
            String ddltext = dtbl.Rows[i][1].ToString();
            String ddlvalue = dtbl.Rows[i][0].ToString();
            ddlRecords.Add(new AjaxControlToolkit.CascadingDropDownNameValue(ddltext, ddlvalue));
        }
        return ddlRecords.ToArray();
    }
    /// <summary>
    /// Shift pairs from SelectMst_ShiftList1, a separate business-layer query from the one
    /// SelectShiftDetailList uses.
    /// </summary>
    [System.Web.Services.WebMethod(EnableSession = true)]
    public AjaxControlToolkit.CascadingDropDownNameValue[] SelectMst_Shift_List1(string knownCategoryValues, string category)
    {
        DataTable dtbl = TelreVo.BusinessObject.SelectMst_ShiftList1();
        List<AjaxControlToolkit.CascadingDropDownNameValue> ddlRecords = new List<CascadingDropDownNameValue>();

        for (int i = 0; i < dtbl.Rows.Count; i++)
        {
            String ddltext = dtbl.Rows[i][1].ToString();
            String ddlvalue = dtbl.Rows[i][0].ToString();
            ddlRecords.Add(new AjaxControlToolkit.CascadingDropDownNameValue(ddltext, ddlvalue));
        }
        return ddlRecords.ToArray();
    }
    /// <summary>
    /// User pairs, with column 1 as the shown text and column 0 as the value.
    /// </summary>
    [System.Web.Services.WebMethod(EnableSession = true)]
    public AjaxControlToolkit.CascadingDropDownNameValue[] SelectMst_UserList(string knownCategoryValues, string category)
    {
        DataTable dtbl = TelreVo.BusinessObject.SelectMst_UserList();
        List<AjaxControlToolkit.CascadingDropDownNameValue> ddlRecords = new List<CascadingDropDownNameValue>();

        for (int i = 0; i < dtbl.Rows.Count; i++)
        {
            String ddltext = dtbl.Rows[i][1].ToString();
            String ddlvalue = dtbl.Rows[i][0].ToString();
            ddlRecords.Add(new AjaxControlToolkit.CascadingDropDownNameValue(ddltext, ddlvalue));
        }
        return ddlRecords.ToArray();
    }
    /// <summary>
    /// Builds a fixed list without data access or session, so session is not enabled here.
    /// </summary>
    [System.Web.Services.WebMethod]
    public AjaxControlToolkit.CascadingDropDownNameValue[] SelectMst_approvedStatus(string knownCategoryValues, string category)
    {
      
        List<AjaxControlToolkit.CascadingDropDownNameValue> ddlRecords = new List<CascadingDropDownNameValue>();
        // Runs for i = 0 and 1, adding ("UnApproved", "0") and then ("Approved", "1"), so the
        // result always has exactly those two pairs in that order.
        for (int i = 0; i <= 1; i++)
        {
            if (i == 0)
            {
                String ddltext = "UnApproved";
                ddlRecords.Add(new AjaxControlToolkit.CascadingDropDownNameValue(ddltext, "0"));
            }
            if (i == 1)
            {
                String ddltext = "Approved";
                ddlRecords.Add(new AjaxControlToolkit.CascadingDropDownNameValue(ddltext, "1"));
            }
        }
        return ddlRecords.ToArray();
    }
    /// <summary>
    /// Shift pairs from SelectMst_ShiftListforEmpHalfday, mapped by column position.
    /// </summary>
    [System.Web.Services.WebMethod(EnableSession = true)]
    public AjaxControlToolkit.CascadingDropDownNameValue[] SelectMst_ShiftDetails_ForEmpHday(string knownCategoryValues, string category)
    {
        DataTable dtbl = TelreVo.BusinessObject.SelectMst_ShiftListforEmpHalfday();
        List<AjaxControlToolkit.CascadingDropDownNameValue> ddlRecords = new List<CascadingDropDownNameValue>();

        for (int i = 0; i < dtbl.Rows.Count; i++)
        {
            String ddltext = dtbl.Rows[i][1].ToString();
            String ddlvalue = dtbl.Rows[i][0].ToString();
            ddlRecords.Add(new AjaxControlToolkit.CascadingDropDownNameValue(ddltext, ddlvalue));
        }
        return ddlRecords.ToArray();
    }
    /// <summary>
    /// Same source and mapping as SelectLeaveTYpeList, offered under a second method name.
    /// </summary>
    [System.Web.Services.WebMethod(EnableSession = true)]
    public AjaxControlToolkit.CascadingDropDownNameValue[] SelectMst_Leave_Name(string knownCategoryValues, string category)
    {
        DataTable dtbl = TelreVo.BusinessObject.SelectMst_LeaveTypeList();
        List<AjaxControlToolkit.CascadingDropDownNameValue> ddlRecords = new List<CascadingDropDownNameValue>();

        for (int i = 0; i < dtbl.Rows.Count; i++)
        {
            String ddltext = dtbl.Rows[i][1].ToString();
            String ddlvalue = dtbl.Rows[i][0].ToString();
            ddlRecords.Add(new AjaxControlToolkit.CascadingDropDownNameValue(ddltext, ddlvalue));
        }
        return ddlRecords.ToArray();
    }
}
