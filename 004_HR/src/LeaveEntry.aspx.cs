using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;

public partial class LeaveEntry : System.Web.UI.Page
{
    private void CheckRights()
    {

        DataTable dtpermiss = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select per from  Mst_user Where  User_Id=" + Session["uid"].ToString().Trim());
        if (dtpermiss.Rows.Count > 0)
        {
            string spage = "";
            int iPages = 26;
            bool strajit = false;
            string sM = dtpermiss.Rows[0]["per"].ToString();
            for (int a = 0; a <= sM.Length - 1; a++)
            {
                object sM1 = sM[a];
                if (sM1.ToString() == ",")
                {
                    if (iPages == Convert.ToInt32(spage))
                    {
                        strajit = true;
                    }
                    spage = "";
                }
                else
                {
                    spage = spage + sM1.ToString().Trim();
                }
            }
            if ((strajit == false))
            {
                Response.Redirect("welcome.aspx");
            }
        }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Cache.SetCacheability(HttpCacheability.NoCache);

        if (!Page.IsPostBack)
        {
            txtyear.Text = DateTime.Now.ToString("yyyy");
            if (HttpContext.Current.Session["con"] == null)
            {
                Response.Redirect("default.aspx");
                return;
            }


            DataTable dtLeave = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " SELECT LTypeCode as [LeaveTypeId],[LTypeCode] FROM [Mst_LeaveType]  Order by [LTypeCode]  ");
            cboleavename.DataSource = dtLeave;
            cboleavename.DataValueField = dtLeave.Columns[0].ToString();
            cboleavename.DataTextField = dtLeave.Columns[1].ToString();
            cboleavename.DataBind();



            if (Database.menutype == "H")
            {
                // container-fluid
                paysetuplist12.Attributes.Add("class", "container-fluid");
            }
            else
            {
                paysetuplist12.Attributes.Add("class", "container");
            }
            try
            {
                string tsttt = HttpContext.Current.Session["con"].ToString();
            }
            catch (Exception ex)
            {
                Response.Redirect("default.aspx");
            }
            CheckRights();
            if (Session["uid"] == null)
            {
                Response.Redirect("Default.aspx");
                return;
            }
            BindData(1);


            try
            {
                string stt1 = "";
                if (Session["Branch_per"] != null)
                {
                    stt1 = Session["Branch_per"].ToString();
                    object srrt1 = stt1.Length;
                    if ((stt1.Length == 0))
                    {
                        stt1 = "0";
                    }
                }
                else
                {
                    Session["Branch_per"] = "0";
                }


                string stt2 = "";
                if (Session["Department_per"] != null)
                {
                    stt2 = Session["Department_per"].ToString();
                    object srrt2 = stt2.Length;
                    if ((stt2.Length == 0))
                    {
                        stt2 = "0";
                    }
                }
                else
                {
                    Session["Department_per"] = "0";
                }

                DataTable dtemp1 = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "select empname+'/'+EmpCode+'/'+ Dept_Names as EMpname,empid    from  mst_employee a where    a.branchId in(" + stt1 + ") and   a.DeptId in(" + stt2 + ")  order by  empname    ");
                lstBoxTest.DataSource = dtemp1;
                lstBoxTest.DataTextField = dtemp1.Columns["EmpName"].ToString() ;
                lstBoxTest.DataValueField = dtemp1.Columns["empid"].ToString();


                lstBoxTest.DataBind();
            }
            catch (Exception ex)
            {

            }
        }

    }
    public void BindData(int leave)
    {
        string empid = "";
        foreach (ListItem li in lstBoxTest.Items)
        {
            int selectedId;
            if (li.Selected && int.TryParse(li.Value, out selectedId))
            {
                empid = empid + selectedId.ToString() + ",";
            }
        }
        if (empid.Length > 1)
        {
            empid = empid.Remove(empid.Length - 1);
        }

        DataTable dt;

        try
        {
            string Tt1 = "";
            if (Session["Branch_per"] != null)
            {
                Tt1 = Session["Branch_per"].ToString();
                object trt332 = Tt1.Length;
                if ((Tt1.Length == 0))
                {
                    Tt1 = "0";
                }
            }
            else
            {
                Session["Branch_per"] = "0";
            }


            string Tt2 = "";
            if (Session["Department_per"] != null)
            {
                Tt2 = Session["Department_per"].ToString();
                object trt322 = Tt2.Length;
                if ((Tt2.Length == 0))
                {
                    Tt2 = "0";
                }
            }
            else
            {
                Session["Department_per"] = "0";
            }

            if (leave == 0)
            {
                if (empid.Length > 0)
                {
                    dt = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " select Empid,Dept_Names,Desig_Names ,EmpCode  ,Branch_Names as Branch_Name,empname    from  mst_employee   where       branchId in(" + Tt1 + ") and   DeptId in(" + Tt2 + ")   and empid in(" + empid + ")  order by  EmpName ");
                }
                else
                {
                    dt = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " select Empid,Dept_Names,Desig_Names ,EmpCode  ,Branch_Names as Branch_Name,empname    from  mst_employee   where       branchId in(" + Tt1 + ") and   DeptId in(" + Tt2 + ")   order by  EmpName ");
                }
            }
            else
            {
                dt = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " select Empid,Dept_Names,Desig_Names ,EmpCode  ,Branch_Names as Branch_Name,empname    from  mst_employee   where       branchId in(" + Tt1 + ") and   DeptId in(" + Tt2 + ")   order by  EmpName ");
            }







            Grid1.DataSource = dt;
            Grid1.ShowHeaderWhenEmpty = true;
            Grid1.EmptyDataText = "No more data found..";
            Grid1.DataBind();
            if (dt.Rows.Count > 0)
            {
                DataTable dt2 = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "\tSELECT [LeaveTypeId],[LTypeCode],[LTypeName],[WeekOff]=CASE [WeekOff] WHEN 1 THEN 'Yes' ELSE 'No' END ,[Holiday] = CASE[Holiday] WHEN 1 THEN 'Yes' ELSE 'No' END,[IsAccrual] = CASE[IsAccrual] WHEN 1 THEN 'Yes' ELSE 'No' END FROM [Mst_LeaveType]  where AccrualType <> 'Monthly' Order by[LeaveTypeId]");
                if (dt2.Rows.Count > 0 && Grid1.Columns.Count < 9)
                {
                    for (int i = 0; i <= dt2.Rows.Count - 1; i++)
                    {
                        if (i == 0)
                        {
                            Label1.Text = dt2.Rows[i]["LtypeCode"].ToString(); BoundField TemplateField1 = new BoundField();
                            TemplateField1.HeaderText = dt2.Rows[i]["LtypeCode"].ToString();
                            Grid1.Columns.Add(TemplateField1);
                            Label1.ToolTip = dt2.Rows[i]["LeaveTypeId"].ToString();
                            Label1.Visible = true;
                            txt1.Visible = true;
                            txt1.ToolTip = dt2.Rows[i]["isAccrual"].ToString();

                        }
                        else if (i == 1)
                        {
                            Label3.Text = dt2.Rows[i]["LtypeCode"].ToString(); BoundField TemplateField11 = new BoundField();
                            TemplateField11.HeaderText = dt2.Rows[i]["LtypeCode"].ToString();
                            Grid1.Columns.Add(TemplateField11);
                            Label3.Visible = true;
                            Label3.ToolTip = dt2.Rows[i]["LeaveTypeId"].ToString();
                            txt2.Visible = true;
                            txt2.ToolTip = dt2.Rows[i]["isAccrual"].ToString();

                        }
                        else if (i == 2)
                        {
                            Label4.Text = dt2.Rows[i]["LtypeCode"].ToString(); BoundField TemplateField2 = new BoundField();
                            TemplateField2.HeaderText = dt2.Rows[i]["LtypeCode"].ToString();
                            Grid1.Columns.Add(TemplateField2);
                            Label4.ToolTip = dt2.Rows[i]["LeaveTypeId"].ToString();
                            Label4.Visible = true;
                            txt3.Visible = true;
                            txt3.ToolTip = dt2.Rows[i]["isAccrual"].ToString();

                        }
                        else if (i == 3)
                        {
                            Label5.Text = dt2.Rows[i]["LtypeCode"].ToString(); BoundField TemplateField3 = new BoundField();
                            TemplateField3.HeaderText = dt2.Rows[i]["LtypeCode"].ToString();
                            Grid1.Columns.Add(TemplateField3);
                            Label5.Visible = true;
                            Label5.ToolTip = dt2.Rows[i]["LeaveTypeId"].ToString();
                            txt4.Visible = true;
                            txt4.ToolTip = dt2.Rows[i]["isAccrual"].ToString();

                        }
                        else if (i == 4)
                        {
                            Label6.Text = dt2.Rows[i]["LtypeCode"].ToString(); BoundField TemplateField4 = new BoundField();
                            TemplateField4.HeaderText = dt2.Rows[i]["LtypeCode"].ToString();
                            Grid1.Columns.Add(TemplateField4);
                            Label6.Visible = true;
                            Label6.ToolTip = dt2.Rows[i]["LeaveTypeId"].ToString();
                            txt5.Visible = true;
                            txt5.ToolTip = dt2.Rows[i]["isAccrual"].ToString();

                        }
                        else if (i == 5)
                        {
                            Label8.Text = dt2.Rows[i]["LtypeCode"].ToString(); BoundField TemplateField5 = new BoundField();
                            TemplateField5.HeaderText = dt2.Rows[i]["LtypeCode"].ToString();
                            Grid1.Columns.Add(TemplateField5);
                            Label8.Visible = true;
                            Label8.ToolTip = dt2.Rows[i]["LeaveTypeId"].ToString();
                            txt6.Visible = true;
                            txt6.ToolTip = dt2.Rows[i]["isAccrual"].ToString();
                        }
                        else if (i == 6)
                        {
                            lbltxt7.Text = dt2.Rows[i]["LtypeCode"].ToString(); BoundField TemplateField6 = new BoundField();
                            TemplateField6.HeaderText = dt2.Rows[i]["LtypeCode"].ToString();
                            Grid1.Columns.Add(TemplateField6);
                            lbltxt7.Visible = true;
                            lbltxt7.ToolTip = dt2.Rows[i]["LeaveTypeId"].ToString();
                            txt7.Visible = true;
                            txt7.ToolTip = dt2.Rows[i]["isAccrual"].ToString();
                        }
                        else if (i == 7)
                        {
                            lbltxt8.Text = dt2.Rows[i]["LtypeCode"].ToString(); BoundField TemplateField7 = new BoundField();
                            TemplateField7.HeaderText = dt2.Rows[i]["LtypeCode"].ToString();
                            Grid1.Columns.Add(TemplateField7);
                            lbltxt8.Visible = true;
                            lbltxt8.ToolTip = dt2.Rows[i]["LeaveTypeId"].ToString();
                            txt8.Visible = true;
                            txt8.ToolTip = dt2.Rows[i]["isAccrual"].ToString();
                        }
                        else if (i == 8)
                        {
                            lbltxt9.Text = dt2.Rows[i]["LtypeCode"].ToString(); BoundField TemplateField8 = new BoundField();
                            TemplateField8.HeaderText = dt2.Rows[i]["LtypeCode"].ToString();
                            Grid1.Columns.Add(TemplateField8);
                            lbltxt9.Visible = true;
                            lbltxt9.ToolTip = dt2.Rows[i]["LeaveTypeId"].ToString();
                            txt9.Visible = true;
                            txt9.ToolTip = dt2.Rows[i]["isAccrual"].ToString();
                        }
                        else if (i == 9)
                        {
                            lbltxt10.Text = dt2.Rows[i]["LtypeCode"].ToString(); BoundField TemplateField9 = new BoundField();
                            TemplateField9.HeaderText = dt2.Rows[i]["LtypeCode"].ToString();
                            Grid1.Columns.Add(TemplateField9);
                            lbltxt10.Visible = true;
                            lbltxt10.ToolTip = dt2.Rows[i]["LeaveTypeId"].ToString();
                            txt10.Visible = true;
                            txt10.ToolTip = dt2.Rows[i]["isAccrual"].ToString();
                        }
                    }
                }


                Grid1.DataBind();
                if (Grid1.Rows.Count > 0)
                {
                    int cntex = 0;
                    foreach (GridViewRow R in Grid1.Rows)
                    {
                        int EmpId;
                        EmpId = Convert.ToInt32(Grid1.DataKeys[R.RowIndex].Value);
                        string yy = "";

                        if (txtyear.Text == "")
                        {
                            yy = System.DateTime.Now.Year.ToString();
                        }
                        else
                        {
                            yy = System.Convert.ToInt32(txtyear.Text).ToString();
                        }

                        for (int aa = 0; aa <= dt2.Rows.Count - 1; aa++)
                        {
                            if (aa == System.Convert.ToInt32(0))
                            {
                                DataTable dt12 = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "  Select sum(m.Opening) as Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + EmpId + " and year(DateOffice)=" + yy + " and m.LTypeCode='" + dt2.Rows[aa]["LtypeCode"].ToString() + "'  ) as Consume,sum(m.Opening)-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + EmpId + " and year(DateOffice)=" + yy + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  where Empid=" + EmpId + " and YearNo=" + yy + "  and m.LTypeCode='" + dt2.Rows[aa]["LtypeCode"].ToString() + "' Group by m.LTypeCode ");
                                if (dt12.Rows.Count > 0) { Grid1.Rows[cntex].Cells[aa + 5].Text = dt12.Rows[0]["Opening"].ToString(); }
                                else { Grid1.Rows[cntex].Cells[aa + 5].Text = "0"; }
                            }
                            else if (aa == System.Convert.ToInt32(1))
                            {
                                DataTable dt13 = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "  Select sum(m.Opening) as Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + EmpId + " and year(DateOffice)=" + yy + " and m.LTypeCode='" + dt2.Rows[aa]["LtypeCode"].ToString() + "'  ) as Consume,sum(m.Opening)-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + EmpId + " and year(DateOffice)=" + yy + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  where Empid=" + EmpId + " and YearNo=" + yy + "  and m.LTypeCode='" + dt2.Rows[aa]["LtypeCode"].ToString() + "' Group by m.LTypeCode ");


                                if (dt13.Rows.Count > 0) { Grid1.Rows[cntex].Cells[aa + 5].Text = dt13.Rows[0]["Opening"].ToString(); }
                                else { Grid1.Rows[cntex].Cells[aa + 5].Text = "0"; }
                            }
                            else if (aa == System.Convert.ToInt32(2))
                            {
                                DataTable dt14 = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "  Select sum(m.Opening) as Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + EmpId + " and year(DateOffice)=" + yy + " and m.LTypeCode='" + dt2.Rows[aa]["LtypeCode"].ToString() + "'  ) as Consume,sum(m.Opening)-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + EmpId + " and year(DateOffice)=" + yy + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  where Empid=" + EmpId + " and YearNo=" + yy + "  and m.LTypeCode='" + dt2.Rows[aa]["LtypeCode"].ToString() + "' Group by m.LTypeCode ");
                                if (dt14.Rows.Count > 0) { Grid1.Rows[cntex].Cells[aa + 5].Text = dt14.Rows[0]["Opening"].ToString(); }
                                else { Grid1.Rows[cntex].Cells[aa + 5].Text = "0"; }
                            }
                            else if (aa == System.Convert.ToInt32(3))
                            {


                                DataTable dt15 = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " Select sum(m.Opening) as Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + EmpId + " and year(DateOffice)=" + yy + " and m.LTypeCode='" + dt2.Rows[aa]["LtypeCode"].ToString() + "'  ) as Consume,sum(m.Opening)-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + EmpId + " and year(DateOffice)=" + yy + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  where Empid=" + EmpId + " and YearNo=" + yy + "  and m.LTypeCode='" + dt2.Rows[aa]["LtypeCode"].ToString() + "' Group by m.LTypeCode ");
                                if (dt15.Rows.Count > 0) { Grid1.Rows[cntex].Cells[aa + 5].Text = dt15.Rows[0]["Opening"].ToString(); }
                                else { Grid1.Rows[cntex].Cells[aa + 5].Text = "0"; }
                            }
                            else if (aa == System.Convert.ToInt32(4))
                            {
                                DataTable dt16 = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " Select sum(m.Opening) as Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + EmpId + " and year(DateOffice)=" + yy + " and m.LTypeCode='" + dt2.Rows[aa]["LtypeCode"].ToString() + "'  ) as Consume,sum(m.Opening)-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + EmpId + " and year(DateOffice)=" + yy + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  where Empid=" + EmpId + " and YearNo=" + yy + "  and m.LTypeCode='" + dt2.Rows[aa]["LtypeCode"].ToString() + "' Group by m.LTypeCode ");
                                if (dt16.Rows.Count > 0) { Grid1.Rows[cntex].Cells[aa + 5].Text = dt16.Rows[0]["Opening"].ToString(); }
                                else { Grid1.Rows[cntex].Cells[aa + 5].Text = "0"; }
                            }
                            else if (aa == System.Convert.ToInt32(5))
                            {
                                DataTable dt17 = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " Select sum(m.Opening) as Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + EmpId + " and year(DateOffice)=" + yy + " and m.LTypeCode='" + dt2.Rows[aa]["LtypeCode"].ToString() + "'  ) as Consume,sum(m.Opening)-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + EmpId + " and year(DateOffice)=" + yy + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  where Empid=" + EmpId + " and YearNo=" + yy + "  and m.LTypeCode='" + dt2.Rows[aa]["LtypeCode"].ToString() + "' Group by m.LTypeCode ");
                                if (dt17.Rows.Count > 0) { Grid1.Rows[cntex].Cells[aa + 5].Text = dt17.Rows[0]["Opening"].ToString(); }
                                else { Grid1.Rows[cntex].Cells[aa + 5].Text = "0"; }
                            }
                            else if (aa == System.Convert.ToInt32(6))
                            {
                                DataTable dt18 = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " Select sum(m.Opening) as Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + EmpId + " and year(DateOffice)=" + yy + " and m.LTypeCode='" + dt2.Rows[aa]["LtypeCode"].ToString() + "'  ) as Consume,sum(m.Opening)-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + EmpId + " and year(DateOffice)=" + yy + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  where Empid=" + EmpId + " and YearNo=" + yy + "  and m.LTypeCode='" + dt2.Rows[aa]["LtypeCode"].ToString() + "' Group by m.LTypeCode ");
                                if (dt18.Rows.Count > 0) { Grid1.Rows[cntex].Cells[aa + 5].Text = dt18.Rows[0]["Opening"].ToString(); }
                                else { Grid1.Rows[cntex].Cells[aa + 5].Text = "0"; }
                            }
                            else if (aa == System.Convert.ToInt32(7))
                            {
                                DataTable dt19 = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " Select sum(m.Opening) as Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + EmpId + " and year(DateOffice)=" + yy + " and m.LTypeCode='" + dt2.Rows[aa]["LtypeCode"].ToString() + "'  ) as Consume,sum(m.Opening)-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + EmpId + " and year(DateOffice)=" + yy + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  where Empid=" + EmpId + " and YearNo=" + yy + "  and m.LTypeCode='" + dt2.Rows[aa]["LtypeCode"].ToString() + "' Group by m.LTypeCode ");
                                if (dt19.Rows.Count > 0) { Grid1.Rows[cntex].Cells[aa + 5].Text = dt19.Rows[0]["Opening"].ToString(); }
                                else { Grid1.Rows[cntex].Cells[aa + 5].Text = "0"; }
                            }
                            else if (aa == System.Convert.ToInt32(8))
                            {
                                DataTable dt20 = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " Select sum(m.Opening) as Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + EmpId + " and year(DateOffice)=" + yy + " and m.LTypeCode='" + dt2.Rows[aa]["LtypeCode"].ToString() + "'  ) as Consume,sum(m.Opening)-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + EmpId + " and year(DateOffice)=" + yy + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  where Empid=" + EmpId + " and YearNo=" + yy + "  and m.LTypeCode='" + dt2.Rows[aa]["LtypeCode"].ToString() + "' Group by m.LTypeCode ");
                                if (dt20.Rows.Count > 0) { Grid1.Rows[cntex].Cells[aa + 5].Text = dt20.Rows[0]["Opening"].ToString(); }
                                else { Grid1.Rows[cntex].Cells[aa + 5].Text = "0"; }
                            }
                            else if (aa == System.Convert.ToInt32(9))
                            {
                                DataTable dt21 = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " Select sum(m.Opening) as Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + EmpId + " and year(DateOffice)=" + yy + " and m.LTypeCode='" + dt2.Rows[aa]["LtypeCode"].ToString() + "'  ) as Consume,sum(m.Opening)-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + EmpId + " and year(DateOffice)=" + yy + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  where Empid=" + EmpId + " and YearNo=" + yy + "  and m.LTypeCode='" + dt2.Rows[aa]["LtypeCode"].ToString() + "' Group by m.LTypeCode ");
                                if (dt21.Rows.Count > 0) { Grid1.Rows[cntex].Cells[aa + 5].Text = dt21.Rows[0]["Opening"].ToString(); }
                                else { Grid1.Rows[cntex].Cells[aa + 5].Text = "0"; }
                            }

                        }


                        cntex = cntex + 1;
                    }
                }
            }
        }
        catch (Exception ex)
        {

        }

    }
    protected void BtnAdd_Click(object sender, EventArgs e)
    {
        string empid = "";
        foreach (ListItem li in lstBoxTest.Items)
        {
            int selectedId;
            if (li.Selected && int.TryParse(li.Value, out selectedId))
            {
                empid = empid + selectedId.ToString() + ",";
            }
        }
        if (empid.Length > 1)
        {
            empid = empid.Remove(empid.Length - 1);
        }
        if (empid.Length < 1)
        {
            String csname1 = "vv";
            System.Text.StringBuilder cstext1 = new System.Text.StringBuilder();
            cstext1.Append("<script> alert('Message: Please select any one employee')</script>");
            Page.RegisterStartupScript(csname1, cstext1.ToString());

            return;
        }
        char[] charsToTrim = new [] { '=', '<', '>', '/' };
        if ((txtyear.Text.IndexOfAny(charsToTrim) >= 0))
        {
            txtyear.Text = "";
            return;
        }
        if ((txt1.Text.IndexOfAny(charsToTrim) >= 0))
        {
            txt1.Text = "";
            return;
        }
        if ((txt2.Text.IndexOfAny(charsToTrim) >= 0))
        {
            txt2.Text = "";
            return;
        }

        if ((txt3.Text.IndexOfAny(charsToTrim) >= 0))
        {
            txt3.Text = "";
            return;
        }

        if ((txt4.Text.IndexOfAny(charsToTrim) >= 0))
        {
            txt4.Text = "";
            return;
        }

        if ((txt5.Text.IndexOfAny(charsToTrim) >= 0))
        {
            txt5.Text = "";
            return;
        }
        if ((txt6.Text.IndexOfAny(charsToTrim) >= 0))
        {
            txt6.Text = "";
            return;
        }

        if ((txt7.Text.IndexOfAny(charsToTrim) >= 0))
        {
            txt7.Text = "";
            return;
        }

        if ((txt8.Text.IndexOfAny(charsToTrim) >= 0))
        {
            txt8.Text = "";
            return;
        }

        if ((txt9.Text.IndexOfAny(charsToTrim) >= 0))
        {
            txt9.Text = "";
            return;
        }

        if ((txt10.Text.IndexOfAny(charsToTrim) >= 0))
        {
            txt10.Text = "";
            return;
        }

        try
        {
            Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "alter table   Mst_LeaveOpening Add    Temp1 Nvarchar(10) ");
        }
        catch (Exception ex)
        {

        }
        try
        {
            Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " ALTER TABLE [dbo].[Mst_LeaveOpening]  DROP CONSTRAINT PK_Mst_LeaveOpening  ");
        }
        catch (Exception ex)
        {

        }
        int YearNo = System.Convert.ToInt32(txtyear.Text);
        DataTable dtemp = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select empid from Mst_employee where empid in(" + empid + ") ");
        if (txt1.Visible == true)
        {
            for (int p = 0; p <= dtemp.Rows.Count - 1; p++)
            {
                int tyear = System.Convert.ToInt32(txtyear.Text) - 1;

                DataTable dtcount2 = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select Temp1,  m.Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + tyear + ") as Consume,m.Opening-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + tyear + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  where Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and YearNo=" + tyear + "  and m.LtypeCode='" + Label1.Text + "' ");
                decimal carry1 = 0;
                for (int ii = 0; ii <= dtcount2.Rows.Count - 1; ii++)
                {
                    try
                    {
                        if (System.Convert.ToDecimal(dtcount2.Rows[ii]["Balance"].ToString().Trim()) > 0 && txt1.ToolTip.Trim() == "Yes" && dtcount2.Rows[ii]["Temp1"].ToString().Trim() != "1")
                        {
                            carry1 = carry1 + System.Convert.ToDecimal(dtcount2.Rows[ii]["Balance"].ToString().Trim());
                            Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update    Mst_LeaveOpening set Temp1='1' where empid=" + dtemp.Rows[p]["Empid"].ToString() + " and LtypeCode='" + Label1.Text + "'  and YearNo=" + tyear + " ");
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                }
                if (Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " select EmpId  from  Mst_LeaveOpening  where yearno=" + YearNo + " and EmpId=" + dtemp.Rows[p]["Empid"].ToString() + " and LtypeCode='" + Label1.Text + "' ").Rows.Count > 0)
                {
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update  [Mst_LeaveOpening] set  Opening=Opening+" + (System.Convert.ToDecimal(txt1.Text) + carry1) + " where   Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and YearNo=" + YearNo + "  and LtypeCode='" + Label1.Text + "'");
                }
                else
                {
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "INSERT INTO [Mst_LeaveOpening]([EmpId],[LeaveTypeId],[YearNo],[Opening],[LtypeCode]) Values(" + dtemp.Rows[p]["Empid"].ToString() + "," + Label1.ToolTip.ToString() + "," + YearNo + "," + (System.Convert.ToDecimal(txt1.Text) + carry1) + ",'" + Label1.Text + "') ");

                }
            }
        }

        if (txt2.Visible == true)
        {

            for (int p = 0; p <= dtemp.Rows.Count - 1; p++)
            {
                int tyear = System.Convert.ToInt32(txtyear.Text) - 1;
                DataTable dtcount2 = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select Temp1, m.Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + tyear + ") as Consume,m.Opening-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + tyear + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  where Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and YearNo=" + tyear + "  and m.LtypeCode='" + Label3.Text + "'");
                decimal carry2 = 0;
                for (int ii = 0; ii <= dtcount2.Rows.Count - 1; ii++)
                {
                    try
                    {
                        if (System.Convert.ToDecimal(dtcount2.Rows[ii]["Balance"].ToString().Trim()) > 0 && txt2.ToolTip.Trim() == "Yes" && dtcount2.Rows[ii]["Temp1"].ToString().Trim() != "1")
                        {
                            carry2 = carry2 + System.Convert.ToDecimal(dtcount2.Rows[ii]["Balance"].ToString().Trim());
                            Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update    Mst_LeaveOpening set Temp1='1' where empid=" + dtemp.Rows[p]["Empid"].ToString() + " and LtypeCode='" + Label3.Text + "'  and YearNo=" + tyear + " ");
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                }
                if (Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " select EmpId  from  Mst_LeaveOpening  where yearno=" + YearNo + " and EmpId=" + dtemp.Rows[p]["Empid"].ToString() + " and LtypeCode='" + Label3.Text + "' ").Rows.Count > 0)
                {
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update  [Mst_LeaveOpening] set Opening=Opening+" + (System.Convert.ToDecimal(txt2.Text) + carry2) + " where   Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and YearNo=" + YearNo + "  and LtypeCode='" + Label3.Text + "'");
                }
                else
                {
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "INSERT INTO [Mst_LeaveOpening]([EmpId],[LeaveTypeId],[YearNo],[Opening],[LtypeCode]) Values(" + dtemp.Rows[p]["Empid"].ToString() + "," + Label3.ToolTip.ToString() + "," + YearNo + "," + (System.Convert.ToDecimal(txt2.Text) + carry2) + ",'" + Label3.Text + "') ");

                }
            }

        }
        if (txt3.Visible == true)
        {

            for (int p = 0; p <= dtemp.Rows.Count - 1; p++)
            {
                int tyear = System.Convert.ToInt32(txtyear.Text) - 1;
                DataTable dtcount2 = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select Temp1, m.Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + tyear + ") as Consume,m.Opening-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + tyear + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  where Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and YearNo=" + tyear + "  and m.LtypeCode='" + Label4.Text + "'");
                decimal carry3 = 0;
                for (int ii = 0; ii <= dtcount2.Rows.Count - 1; ii++)
                {
                    try
                    {
                        if (System.Convert.ToDecimal(dtcount2.Rows[ii]["Balance"].ToString().Trim()) > 0 && txt3.ToolTip.Trim() == "Yes" && dtcount2.Rows[ii]["Temp1"].ToString().Trim() != "1")
                        {
                            carry3 = carry3 + System.Convert.ToDecimal(dtcount2.Rows[ii]["Balance"].ToString().Trim());
                            Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update    Mst_LeaveOpening set Temp1='1' where empid=" + dtemp.Rows[p]["Empid"].ToString() + " and LtypeCode='" + Label4.Text + "'  and YearNo=" + tyear + " ");
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                }
                if (Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " select EmpId  from  Mst_LeaveOpening  where yearno=" + YearNo + " and EmpId=" + dtemp.Rows[p]["Empid"].ToString() + " and LtypeCode='" + Label4.Text + "' ").Rows.Count > 0)
                {
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update  [Mst_LeaveOpening] set  Opening=Opening+" + (System.Convert.ToDecimal(txt3.Text) + carry3) + " where   Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and YearNo=" + YearNo + "  and LtypeCode='" + Label4.Text + "'");
                }
                else
                {
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "INSERT INTO [Mst_LeaveOpening]([EmpId],[LeaveTypeId],[YearNo],[Opening],[LtypeCode]) Values(" + dtemp.Rows[p]["Empid"].ToString() + "," + Label4.ToolTip.ToString() + "," + YearNo + "," + (System.Convert.ToDecimal(txt3.Text) + carry3) + ",'" + Label4.Text + "') ");

                }
            }
        }
        if (txt4.Visible == true)
        {

            for (int p = 0; p <= dtemp.Rows.Count - 1; p++)
            {
                int tyear = System.Convert.ToInt32(txtyear.Text) - 1;
                DataTable dtcount2 = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select Temp1,m.Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + tyear + ") as Consume,m.Opening-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + tyear + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  where Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and YearNo=" + tyear + "  and m.LtypeCode='" + Label5.Text + "'");
                decimal carry4 = 0;
                for (int ii = 0; ii <= dtcount2.Rows.Count - 1; ii++)
                {
                    try
                    {
                        if (System.Convert.ToDecimal(dtcount2.Rows[ii]["Balance"].ToString().Trim()) > 0 && txt4.ToolTip.Trim() == "Yes" && dtcount2.Rows[ii]["Temp1"].ToString().Trim() != "1")
                        {
                            carry4 = carry4 + System.Convert.ToDecimal(dtcount2.Rows[ii]["Balance"].ToString().Trim());
                            Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update    Mst_LeaveOpening set Temp1='1' where empid=" + dtemp.Rows[p]["Empid"].ToString() + " and LtypeCode='" + Label5.Text + "'  and YearNo=" + tyear + " ");
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                }
                if (Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " select EmpId  from  Mst_LeaveOpening  where yearno=" + YearNo + " and EmpId=" + dtemp.Rows[p]["Empid"].ToString() + " and LtypeCode='" + Label5.Text + "' ").Rows.Count > 0)
                {
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update  [Mst_LeaveOpening] set Opening=Opening+" + (System.Convert.ToDecimal(txt4.Text) + carry4) + " where   Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and YearNo=" + YearNo + "  and LtypeCode='" + Label5.Text + "'");
                }
                else
                {
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "INSERT INTO [Mst_LeaveOpening]([EmpId],[LeaveTypeId],[YearNo],[Opening],[LtypeCode]) Values(" + dtemp.Rows[p]["Empid"].ToString() + "," + Label5.ToolTip.ToString() + "," + YearNo + "," + (System.Convert.ToDecimal(txt4.Text) + carry4) + ",'" + Label5.Text + "') ");
                }
            }
        }
        if (txt5.Visible == true)
        {
            for (int p = 0; p <= dtemp.Rows.Count - 1; p++)
            {

                int tyear = System.Convert.ToInt32(txtyear.Text) - 1;
                DataTable dtcount2 = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select Temp1, m.Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + tyear + ") as Consume,m.Opening-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + tyear + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  where Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and YearNo=" + tyear + "  and m.LtypeCode='" + Label6.Text + "'");
                decimal carry5 = 0;
                for (int ii = 0; ii <= dtcount2.Rows.Count - 1; ii++)
                {
                    try
                    {
                        if (System.Convert.ToDecimal(dtcount2.Rows[ii]["Balance"].ToString().Trim()) > 0 && txt5.ToolTip.Trim() == "Yes" && dtcount2.Rows[ii]["Temp1"].ToString().Trim() != "1")
                        {
                            carry5 = carry5 + System.Convert.ToDecimal(dtcount2.Rows[ii]["Balance"].ToString().Trim());
                            Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update    Mst_LeaveOpening set Temp1='1' where empid=" + dtemp.Rows[p]["Empid"].ToString() + " and LtypeCode='" + Label6.Text + "'  and YearNo=" + tyear + " ");
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                }
                if (Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " select EmpId  from  Mst_LeaveOpening  where yearno=" + YearNo + " and EmpId=" + dtemp.Rows[p]["Empid"].ToString() + " and LtypeCode='" + Label6.Text + "' ").Rows.Count > 0)
                {
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update  [Mst_LeaveOpening] set Opening=Opening+" + (System.Convert.ToDecimal(txt5.Text) + carry5) + " where   Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and YearNo=" + YearNo + "  and LtypeCode='" + Label6.Text + "'");
                }
                else
                {
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "INSERT INTO [Mst_LeaveOpening]([EmpId],[LeaveTypeId],[YearNo],[Opening],[LtypeCode]) Values(" + dtemp.Rows[p]["Empid"].ToString() + "," + Label6.ToolTip.ToString() + "," + YearNo + "," + (System.Convert.ToDecimal(txt5.Text) + carry5) + ",'" + Label6.Text + "') ");
                }
            }
        }
        if (txt6.Visible == true)
        {
            for (int p = 0; p <= dtemp.Rows.Count - 1; p++)
            {
                int tyear = System.Convert.ToInt32(txtyear.Text) - 1;
                DataTable dtcount2 = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select Temp1,m.Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + tyear + ") as Consume,m.Opening-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + tyear + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  where Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and YearNo=" + tyear + "  and m.LtypeCode='" + Label8.Text + "'");
                decimal carry6 = 0;
                for (int ii = 0; ii <= dtcount2.Rows.Count - 1; ii++)
                {
                    try
                    {
                        if (System.Convert.ToDecimal(dtcount2.Rows[ii]["Balance"].ToString().Trim()) > 0 && txt6.ToolTip.Trim() == "Yes" && dtcount2.Rows[ii]["Temp1"].ToString().Trim() != "1")
                        {
                            carry6 = carry6 + System.Convert.ToDecimal(dtcount2.Rows[ii]["Balance"].ToString().Trim());
                            Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update    Mst_LeaveOpening set Temp1='1' where empid=" + dtemp.Rows[p]["Empid"].ToString() + " and LtypeCode='" + Label8.Text + "'  and YearNo=" + tyear + " ");
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                }
                if (Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " select EmpId  from  Mst_LeaveOpening  where yearno=" + YearNo + " and EmpId=" + dtemp.Rows[p]["Empid"].ToString() + " and LtypeCode='" + Label8.Text + "' ").Rows.Count > 0)
                {
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update  [Mst_LeaveOpening] set  Opening=Opening+" + (System.Convert.ToDecimal(txt6.Text) + carry6) + " where   Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and YearNo=" + YearNo + "  and LtypeCode='" + Label8.Text + "'");
                }
                else
                {
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "INSERT INTO [Mst_LeaveOpening]([EmpId],[LeaveTypeId],[YearNo],[Opening],[LtypeCode]) Values(" + dtemp.Rows[p]["Empid"].ToString() + "," + Label8.ToolTip.ToString() + "," + YearNo + "," + (System.Convert.ToDecimal(txt6.Text) + carry6) + ",'" + Label8.Text + "') ");
                }
            }
        }
        if (txt7.Visible == true)
        {
            for (int p = 0; p <= dtemp.Rows.Count - 1; p++)
            {
                int tyear = System.Convert.ToInt32(txtyear.Text) - 1;
                DataTable dtcount2 = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select Temp1,m.Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + tyear + ") as Consume,m.Opening-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + tyear + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  where Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and YearNo=" + tyear + "  and m.LtypeCode='" + lbltxt7.Text + "'");
                decimal carry7 = 0;
                for (int ii = 0; ii <= dtcount2.Rows.Count - 1; ii++)
                {
                    try
                    {
                        if (System.Convert.ToDecimal(dtcount2.Rows[ii]["Balance"].ToString().Trim()) > 0 && txt7.ToolTip.Trim() == "Yes" && dtcount2.Rows[ii]["Temp1"].ToString().Trim() != "1")
                        {
                            carry7 = carry7 + System.Convert.ToDecimal(dtcount2.Rows[ii]["Balance"].ToString().Trim());
                            Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update    Mst_LeaveOpening set Temp1='1' where empid=" + dtemp.Rows[p]["Empid"].ToString() + " and LtypeCode='" + lbltxt7.Text + "'  and YearNo=" + tyear + " ");
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                }
                if (Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " select EmpId  from  Mst_LeaveOpening  where yearno=" + YearNo + " and EmpId=" + dtemp.Rows[p]["Empid"].ToString() + " and LtypeCode='" + lbltxt7.Text + "' ").Rows.Count > 0)
                {
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update  [Mst_LeaveOpening] set  Opening=Opening+" + (System.Convert.ToDecimal(txt7.Text) + carry7) + " where   Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and YearNo=" + YearNo + "  and LtypeCode='" + lbltxt7.Text + "'");
                }
                else
                {
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "INSERT INTO [Mst_LeaveOpening]([EmpId],[LeaveTypeId],[YearNo],[Opening],[LtypeCode]) Values(" + dtemp.Rows[p]["Empid"].ToString() + "," + lbltxt7.ToolTip.ToString() + "," + YearNo + "," + (System.Convert.ToDecimal(txt7.Text) + carry7) + ",'" + lbltxt7.Text + "') ");
                }
            }
        }
        if (txt8.Visible == true)
        {
            for (int p = 0; p <= dtemp.Rows.Count - 1; p++)
            {
                int tyear = System.Convert.ToInt32(txtyear.Text) - 1;
                DataTable dtcount2 = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select Temp1,m.Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + tyear + ") as Consume,m.Opening-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + tyear + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  where Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and YearNo=" + tyear + "  and m.LtypeCode='" + lbltxt8.Text + "'");
                decimal carry8 = 0;
                for (int ii = 0; ii <= dtcount2.Rows.Count - 1; ii++)
                {
                    try
                    {
                        if (System.Convert.ToDecimal(dtcount2.Rows[ii]["Balance"].ToString().Trim()) > 0 && txt8.ToolTip.Trim() == "Yes" && dtcount2.Rows[ii]["Temp1"].ToString().Trim() != "1")
                        {
                            carry8 = carry8 + System.Convert.ToDecimal(dtcount2.Rows[ii]["Balance"].ToString().Trim());
                            Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update    Mst_LeaveOpening set Temp1='1' where empid=" + dtemp.Rows[p]["Empid"].ToString() + " and LtypeCode='" + lbltxt8.Text + "'  and YearNo=" + tyear + " ");
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                }
                if (Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " select EmpId  from  Mst_LeaveOpening  where yearno=" + YearNo + " and EmpId=" + dtemp.Rows[p]["Empid"].ToString() + " and LtypeCode='" + lbltxt8.Text + "' ").Rows.Count > 0)
                {
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update  [Mst_LeaveOpening] set  Opening=Opening+" + (System.Convert.ToDecimal(txt8.Text) + carry8) + " where   Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and YearNo=" + YearNo + "  and LtypeCode='" + lbltxt8.Text + "'");
                }
                else
                {
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "INSERT INTO [Mst_LeaveOpening]([EmpId],[LeaveTypeId],[YearNo],[Opening],[LtypeCode]) Values(" + dtemp.Rows[p]["Empid"].ToString() + "," + lbltxt8.ToolTip.ToString() + "," + YearNo + "," + (System.Convert.ToDecimal(txt8.Text) + carry8) + ",'" + lbltxt8.Text + "') ");
                }
            }
        }
        if (txt9.Visible == true)
        {
            for (int p = 0; p <= dtemp.Rows.Count - 1; p++)
            {
                int tyear = System.Convert.ToInt32(txtyear.Text) - 1;
                DataTable dtcount2 = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select Temp1,m.Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + tyear + ") as Consume,m.Opening-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + tyear + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  where Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and YearNo=" + tyear + "  and m.LtypeCode='" + lbltxt9.Text + "'");
                decimal carry9 = 0;
                for (int ii = 0; ii <= dtcount2.Rows.Count - 1; ii++)
                {
                    try
                    {
                        if (System.Convert.ToDecimal(dtcount2.Rows[ii]["Balance"].ToString().Trim()) > 0 && txt9.ToolTip.Trim() == "Yes" && dtcount2.Rows[ii]["Temp1"].ToString().Trim() != "1")
                        {
                            carry9 = carry9 + System.Convert.ToDecimal(dtcount2.Rows[ii]["Balance"].ToString().Trim());
                            Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update    Mst_LeaveOpening set Temp1='1' where empid=" + dtemp.Rows[p]["Empid"].ToString() + " and LtypeCode='" + lbltxt9.Text + "'  and YearNo=" + tyear + " ");
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                }
                if (Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " select EmpId  from  Mst_LeaveOpening  where yearno=" + YearNo + " and EmpId=" + dtemp.Rows[p]["Empid"].ToString() + " and LtypeCode='" + lbltxt9.Text + "' ").Rows.Count > 0)
                {
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update  [Mst_LeaveOpening] set  Opening=Opening+" + (System.Convert.ToDecimal(txt9.Text) + carry9) + " where   Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and YearNo=" + YearNo + "  and LtypeCode='" + lbltxt9.Text + "'");
                }
                else
                {
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "INSERT INTO [Mst_LeaveOpening]([EmpId],[LeaveTypeId],[YearNo],[Opening],[LtypeCode]) Values(" + dtemp.Rows[p]["Empid"].ToString() + "," + lbltxt9.ToolTip.ToString() + "," + YearNo + "," + (System.Convert.ToDecimal(txt9.Text) + carry9) + ",'" + lbltxt9.Text + "') ");
                }
            }
        }
        if (txt10.Visible == true)
        {
            for (int p = 0; p <= dtemp.Rows.Count - 1; p++)
            {
                int tyear = System.Convert.ToInt32(txtyear.Text) - 1;
                DataTable dtcount2 = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select Temp1,m.Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + tyear + ") as Consume,m.Opening-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + tyear + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  where Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and YearNo=" + tyear + "  and m.LtypeCode='" + lbltxt10.Text + "'");
                decimal carry10 = 0;
                for (int ii = 0; ii <= dtcount2.Rows.Count - 1; ii++)
                {
                    try
                    {
                        if (System.Convert.ToDecimal(dtcount2.Rows[ii]["Balance"].ToString().Trim()) > 0 && txt10.ToolTip.Trim() == "Yes" && dtcount2.Rows[ii]["Temp1"].ToString().Trim() != "1")
                        {
                            carry10 = carry10 + System.Convert.ToDecimal(dtcount2.Rows[ii]["Balance"].ToString().Trim());
                            Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update    Mst_LeaveOpening set Temp1='1' where empid=" + dtemp.Rows[p]["Empid"].ToString() + " and LtypeCode='" + lbltxt10.Text + "'  and YearNo=" + tyear + " ");
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                }
                if (Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " select EmpId  from  Mst_LeaveOpening  where yearno=" + YearNo + " and EmpId=" + dtemp.Rows[p]["Empid"].ToString() + " and LtypeCode='" + lbltxt10.Text + "' ").Rows.Count > 0)
                {
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update  [Mst_LeaveOpening] set  Opening=Opening+" + (System.Convert.ToDecimal(txt10.Text) + carry10) + " where   Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and YearNo=" + YearNo + "  and LtypeCode='" + lbltxt10.Text + "'");
                }
                else
                {
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "INSERT INTO [Mst_LeaveOpening]([EmpId],[LeaveTypeId],[YearNo],[Opening],[LtypeCode]) Values(" + dtemp.Rows[p]["Empid"].ToString() + "," + lbltxt10.ToolTip.ToString() + "," + YearNo + "," + (System.Convert.ToDecimal(txt10.Text) + carry10) + ",'" + lbltxt10.Text + "') ");
                }
            }
        }
        txt1.Text = "0";
        txt2.Text = "0";
        txt3.Text = "0";
        txt4.Text = "0";
        txt5.Text = "0";
        txt6.Text = "0";
        txt7.Text = "0";
        txt8.Text = "0";
        txt9.Text = "0";
        txt10.Text = "0";
        BindData(1);
        string Cs2 = "<script> alert('Message: Leave Balance Successfully update')</script>";
        Page.RegisterStartupScript("vv", Cs2.ToString());

    }
    protected void BtnDel_Click(object sender, EventArgs e)
    {
    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        Response.Redirect("Welcome.aspx");
    }
    protected void Button2_Click(object sender, EventArgs e)
    {


        int cont = 0;
        foreach (ListItem li in lstBoxTest.Items)
        {
            if (li.Selected)
            {
                cont = 1;
            }
        }

        if (cont == 0)
        {
            String csname11 = "vv";
            System.Text.StringBuilder cstext11 = new System.Text.StringBuilder();
            cstext11.Append("<script> alert('Message: Please select any one employee')</script>");
            Page.RegisterStartupScript(csname11, cstext11.ToString());

            return;
        }

        BindData(0);

    }
    
    protected void BtnAdd_Click1(object sender, EventArgs e)
    {

    }

    protected void BtnAdd1_Click(object sender, EventArgs e)
    {


    }

    protected void Btn_Remove_Click(object sender, EventArgs e)
    {
        string empid = "";
        foreach (ListItem li in lstBoxTest.Items)
        {
            int selectedId;
            if (li.Selected && int.TryParse(li.Value, out selectedId))
            {
                empid = empid + selectedId.ToString() + ",";
            }
        }
        if (empid.Length > 1)
        {
            empid = empid.Remove(empid.Length - 1);
        }
        if (empid.Length < 1)
        {
            String csname1 = "vv";
            System.Text.StringBuilder cstext1 = new System.Text.StringBuilder();
            cstext1.Append("<script> alert('Message: Please select any one employee')</script>");
            Page.RegisterStartupScript(csname1, cstext1.ToString());
           
            return;
        }
        char[] charsToTrim = new [] { '=', '<', '>', '/' };
        if ((txtyear.Text.IndexOfAny(charsToTrim) >= 0))
        {
            txtyear.Text = "";
            return;
        }
        if ((txt1.Text.IndexOfAny(charsToTrim) >= 0))
        {
            txt1.Text = "";
            return;
        }
        if ((txt2.Text.IndexOfAny(charsToTrim) >= 0))
        {
            txt2.Text = "";
            return;
        }

        if ((txt3.Text.IndexOfAny(charsToTrim) >= 0))
        {
            txt3.Text = "";
            return;
        }

        if ((txt4.Text.IndexOfAny(charsToTrim) >= 0))
        {
            txt4.Text = "";
            return;
        }

        if ((txt5.Text.IndexOfAny(charsToTrim) >= 0))
        {
            txt5.Text = "";
            return;
        }
        if ((txt6.Text.IndexOfAny(charsToTrim) >= 0))
        {
            txt6.Text = "";
            return;
        }

        if ((txt7.Text.IndexOfAny(charsToTrim) >= 0))
        {
            txt7.Text = "";
            return;
        }

        if ((txt8.Text.IndexOfAny(charsToTrim) >= 0))
        {
            txt8.Text = "";
            return;
        }

        if ((txt9.Text.IndexOfAny(charsToTrim) >= 0))
        {
            txt9.Text = "";
            return;
        }

        if ((txt10.Text.IndexOfAny(charsToTrim) >= 0))
        {
            txt10.Text = "";
            return;
        }

        try
        {

            Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "alter table   Mst_LeaveOpening Add    Temp1 Nvarchar(10) ");
        }
        catch (Exception ex)
        {

        }
        try
        {
            Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " ALTER TABLE [dbo].[Mst_LeaveOpening]  DROP CONSTRAINT PK_Mst_LeaveOpening  ");
        }
        catch (Exception ex)
        {

        }
        int YearNo = System.Convert.ToInt32(txtyear.Text);
        DataTable dtemp = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select empid from Mst_employee where empid in(" + empid + ") ");
        if (txt1.Visible == true)
        {
            for (int p = 0; p <= dtemp.Rows.Count - 1; p++)
            {
                int tyear = System.Convert.ToInt32(txtyear.Text) - 1;

                DataTable dtcount2 = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select Temp1,  m.Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + tyear + ") as Consume,m.Opening-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + tyear + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  where Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and YearNo=" + tyear + "  and m.LtypeCode='" + Label1.Text + "' ");
                for (int ii = 0; ii <= dtcount2.Rows.Count - 1; ii++)
                {
                    try
                    {
                        if (System.Convert.ToDecimal(dtcount2.Rows[p]["Balance"].ToString().Trim()) > 0 && txt1.ToolTip.Trim() == "Yes" && dtcount2.Rows[p]["Temp1"].ToString().Trim() != "1")
                        {
                            txt1.Text = (System.Convert.ToDecimal(txt1.Text) + System.Convert.ToDecimal(dtcount2.Rows[p]["Balance"].ToString().Trim())).ToString();
                            Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update    Mst_LeaveOpening set Temp1=NULL where empid=" + dtemp.Rows[p]["Empid"].ToString() + " and LtypeCode='" + Label1.Text + "'  and YearNo=" + tyear + " ");
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                }
                if (Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " select EmpId  from  Mst_LeaveOpening  where yearno=" + YearNo + " and EmpId=" + dtemp.Rows[p]["Empid"].ToString() + " and LtypeCode='" + Label1.Text + "' ").Rows.Count > 0)
                {
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update  [Mst_LeaveOpening] set  Opening=0 where   Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and YearNo=" + YearNo + "  and LtypeCode='" + Label1.Text + "'");
                }
            }
        }

        if (txt2.Visible == true)
        {

            for (int p = 0; p <= dtemp.Rows.Count - 1; p++)
            {
                int tyear = System.Convert.ToInt32(txtyear.Text) - 1;
                DataTable dtcount2 = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select Temp1, m.Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + tyear + ") as Consume,m.Opening-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + tyear + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  where Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and YearNo=" + tyear + "  and m.LtypeCode='" + Label3.Text + "'");
                for (int ii = 0; ii <= dtcount2.Rows.Count - 1; ii++)
                {
                    try
                    {
                        if (System.Convert.ToDecimal(dtcount2.Rows[p]["Balance"].ToString().Trim()) > 0 && txt2.ToolTip.Trim() == "Yes" && dtcount2.Rows[p]["Temp1"].ToString().Trim() != "1")
                        {
                            txt2.Text = (System.Convert.ToDecimal(txt2.Text) + System.Convert.ToDecimal(dtcount2.Rows[p]["Balance"].ToString().Trim())).ToString();
                            Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update    Mst_LeaveOpening set Temp1=NULL where empid=" + dtemp.Rows[p]["Empid"].ToString() + " and LtypeCode='" + Label3.Text + "'  and YearNo=" + tyear + " ");
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                }
                if (Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " select EmpId  from  Mst_LeaveOpening  where yearno=" + YearNo + " and EmpId=" + dtemp.Rows[p]["Empid"].ToString() + " and LtypeCode='" + Label3.Text + "' ").Rows.Count > 0)
                {
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update  [Mst_LeaveOpening] set Opening=0 where   Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and YearNo=" + YearNo + "  and LtypeCode='" + Label3.Text + "'");
                }
                else
                {
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "INSERT INTO [Mst_LeaveOpening]([EmpId],[LeaveTypeId],[YearNo],[Opening],[LtypeCode]) Values(" + dtemp.Rows[p]["Empid"].ToString() + "," + Label3.ToolTip.ToString() + "," + YearNo + "," + System.Convert.ToDecimal(txt2.Text) + ",'" + Label3.Text + "') ");
                }
            }

        }
        if (txt3.Visible == true)
        {

            for (int p = 0; p <= dtemp.Rows.Count - 1; p++)
            {
                int tyear = System.Convert.ToInt32(txtyear.Text) - 1;
                DataTable dtcount2 = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select Temp1, m.Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + tyear + ") as Consume,m.Opening-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + tyear + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  where Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and YearNo=" + tyear + "  and m.LtypeCode='" + Label4.Text + "'");
                for (int ii = 0; ii <= dtcount2.Rows.Count - 1; ii++)
                {
                    try
                    {
                        if (System.Convert.ToDecimal(dtcount2.Rows[p]["Balance"].ToString().Trim()) > 0 && txt3.ToolTip.Trim() == "Yes" && dtcount2.Rows[p]["Temp1"].ToString().Trim() != "1")
                        {
                            txt3.Text = (System.Convert.ToDecimal(txt3.Text) + System.Convert.ToDecimal(dtcount2.Rows[p]["Balance"].ToString().Trim())).ToString();
                            Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update    Mst_LeaveOpening set Temp1=NULL where empid=" + dtemp.Rows[p]["Empid"].ToString() + " and LtypeCode='" + Label4.Text + "'  and YearNo=" + tyear + " ");
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                }
                if (Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " select EmpId  from  Mst_LeaveOpening  where yearno=" + YearNo + " and EmpId=" + dtemp.Rows[p]["Empid"].ToString() + " and LtypeCode='" + Label4.Text + "' ").Rows.Count > 0)
                {
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update  [Mst_LeaveOpening] set  Opening=0 where   Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and YearNo=" + YearNo + "  and LtypeCode='" + Label4.Text + "'");
                }
                else
                {
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "INSERT INTO [Mst_LeaveOpening]([EmpId],[LeaveTypeId],[YearNo],[Opening],[LtypeCode]) Values(" + dtemp.Rows[p]["Empid"].ToString() + "," + Label4.ToolTip.ToString() + "," + YearNo + "," + System.Convert.ToDecimal(txt3.Text) + ",'" + Label4.Text + "') ");
                }
            }
        }
        if (txt4.Visible == true)
        {

            for (int p = 0; p <= dtemp.Rows.Count - 1; p++)
            {
                int tyear = System.Convert.ToInt32(txtyear.Text) - 1;
                DataTable dtcount2 = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select Temp1,m.Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + tyear + ") as Consume,m.Opening-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + tyear + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  where Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and YearNo=" + tyear + "  and m.LtypeCode='" + Label5.Text + "'");
                for (int ii = 0; ii <= dtcount2.Rows.Count - 1; ii++)
                {
                    try
                    {
                        if (System.Convert.ToDecimal(dtcount2.Rows[p]["Balance"].ToString().Trim()) > 0 && txt4.ToolTip.Trim() == "Yes" && dtcount2.Rows[p]["Temp1"].ToString().Trim() != "1")
                        {
                            txt4.Text = (System.Convert.ToDecimal(txt4.Text) + System.Convert.ToDecimal(dtcount2.Rows[p]["Balance"].ToString().Trim())).ToString();
                            Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update    Mst_LeaveOpening set Temp1=NULL where empid=" + dtemp.Rows[p]["Empid"].ToString() + " and LtypeCode='" + Label5.Text + "'  and YearNo=" + tyear + " ");
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                }
                if (Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " select EmpId  from  Mst_LeaveOpening  where yearno=" + YearNo + " and EmpId=" + dtemp.Rows[p]["Empid"].ToString() + " and LtypeCode='" + Label5.Text + "' ").Rows.Count > 0)
                {
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update  [Mst_LeaveOpening] set Opening=0 where   Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and YearNo=" + YearNo + "  and LtypeCode='" + Label5.Text + "'");
                }
                else
                {
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "INSERT INTO [Mst_LeaveOpening]([EmpId],[LeaveTypeId],[YearNo],[Opening],[LtypeCode]) Values(" + dtemp.Rows[p]["Empid"].ToString() + "," + Label5.ToolTip.ToString() + "," + YearNo + "," + System.Convert.ToDecimal(txt4.Text) + ",'" + Label5.Text + "') ");
                }
            }
        }
        if (txt5.Visible == true)
        {
            for (int p = 0; p <= dtemp.Rows.Count - 1; p++)
            {

                int tyear = System.Convert.ToInt32(txtyear.Text) - 1;
                DataTable dtcount2 = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select Temp1, m.Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + tyear + ") as Consume,m.Opening-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + tyear + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  where Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and YearNo=" + tyear + "  and m.LtypeCode='" + Label6.Text + "'");
                for (int ii = 0; ii <= dtcount2.Rows.Count - 1; ii++)
                {
                    try
                    {
                        if (System.Convert.ToDecimal(dtcount2.Rows[p]["Balance"].ToString().Trim()) > 0 && txt5.ToolTip.Trim() == "Yes" && dtcount2.Rows[p]["Temp1"].ToString().Trim() != "1")
                        {
                            txt5.Text = (System.Convert.ToDecimal(txt5.Text) + System.Convert.ToDecimal(dtcount2.Rows[p]["Balance"].ToString().Trim())).ToString();
                            Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update    Mst_LeaveOpening set Temp1=NULL where empid=" + dtemp.Rows[p]["Empid"].ToString() + " and LtypeCode='" + Label6.Text + "'  and YearNo=" + tyear + " ");
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                }
                if (Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " select EmpId  from  Mst_LeaveOpening  where yearno=" + YearNo + " and EmpId=" + dtemp.Rows[p]["Empid"].ToString() + " and LtypeCode='" + Label6.Text + "' ").Rows.Count > 0)
                {
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update  [Mst_LeaveOpening] set Opening=0 where   Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and YearNo=" + YearNo + "  and LtypeCode='" + Label6.Text + "'");
                }
                else
                {
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "INSERT INTO [Mst_LeaveOpening]([EmpId],[LeaveTypeId],[YearNo],[Opening],[LtypeCode]) Values(" + dtemp.Rows[p]["Empid"].ToString() + "," + Label6.ToolTip.ToString() + "," + YearNo + "," + System.Convert.ToDecimal(txt5.Text) + ",'" + Label6.Text + "') ");
                }
            }
        }
        if (txt6.Visible == true)
        {
            for (int p = 0; p <= dtemp.Rows.Count - 1; p++)
            {
                int tyear = System.Convert.ToInt32(txtyear.Text) - 1;
                DataTable dtcount2 = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select Temp1,m.Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + tyear + ") as Consume,m.Opening-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + tyear + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  where Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and YearNo=" + tyear + "  and m.LtypeCode='" + Label8.Text + "'");
                for (int ii = 0; ii <= dtcount2.Rows.Count - 1; ii++)
                {
                    try
                    {
                        if (System.Convert.ToDecimal(dtcount2.Rows[p]["Balance"].ToString().Trim()) > 0 && txt6.ToolTip.Trim() == "Yes" && dtcount2.Rows[p]["Temp1"].ToString().Trim() != "1")
                        {
                            txt6.Text = (System.Convert.ToDecimal(txt6.Text) + System.Convert.ToDecimal(dtcount2.Rows[p]["Balance"].ToString().Trim())).ToString();
                            Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update    Mst_LeaveOpening set Temp1=NULL where empid=" + dtemp.Rows[p]["Empid"].ToString() + " and LtypeCode='" + Label8.Text + "'  and YearNo=" + tyear + " ");
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                }
                if (Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " select EmpId  from  Mst_LeaveOpening  where yearno=" + YearNo + " and EmpId=" + dtemp.Rows[p]["Empid"].ToString() + " and LtypeCode='" + Label8.Text + "' ").Rows.Count > 0)
                {
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update  [Mst_LeaveOpening] set  Opening=0 where   Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and YearNo=" + YearNo + "  and LtypeCode='" + Label8.Text + "'");
                }
                else
                {
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "INSERT INTO [Mst_LeaveOpening]([EmpId],[LeaveTypeId],[YearNo],[Opening],[LtypeCode]) Values(" + dtemp.Rows[p]["Empid"].ToString() + "," + Label8.ToolTip.ToString() + "," + YearNo + "," + System.Convert.ToDecimal(txt6.Text) + ",'" + Label8.Text + "') ");
                }
            }
        }
        if (txt7.Visible == true)
        {
            for (int p = 0; p <= dtemp.Rows.Count - 1; p++)
            {
                int tyear = System.Convert.ToInt32(txtyear.Text) - 1;
                DataTable dtcount2 = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select Temp1,m.Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + tyear + ") as Consume,m.Opening-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + tyear + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  where Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and YearNo=" + tyear + "  and m.LtypeCode='" + lbltxt7.Text + "'");
                for (int ii = 0; ii <= dtcount2.Rows.Count - 1; ii++)
                {
                    try
                    {
                        if (System.Convert.ToDecimal(dtcount2.Rows[p]["Balance"].ToString().Trim()) > 0 && txt7.ToolTip.Trim() == "Yes" && dtcount2.Rows[p]["Temp1"].ToString().Trim() != "1")
                        {
                            txt7.Text = (System.Convert.ToDecimal(txt7.Text) + System.Convert.ToDecimal(dtcount2.Rows[p]["Balance"].ToString().Trim())).ToString();
                            Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update    Mst_LeaveOpening set Temp1=NULL where empid=" + dtemp.Rows[p]["Empid"].ToString() + " and LtypeCode='" + lbltxt7.Text + "'  and YearNo=" + tyear + " ");
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                }
                if (Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " select EmpId  from  Mst_LeaveOpening  where yearno=" + YearNo + " and EmpId=" + dtemp.Rows[p]["Empid"].ToString() + " and LtypeCode='" + lbltxt7.Text + "' ").Rows.Count > 0)
                {
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update  [Mst_LeaveOpening] set  Opening=0 where   Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and YearNo=" + YearNo + "  and LtypeCode='" + lbltxt7.Text + "'");
                }
                else
                {
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "INSERT INTO [Mst_LeaveOpening]([EmpId],[LeaveTypeId],[YearNo],[Opening],[LtypeCode]) Values(" + dtemp.Rows[p]["Empid"].ToString() + "," + lbltxt7.ToolTip.ToString() + "," + YearNo + "," + System.Convert.ToDecimal(txt7.Text) + ",'" + lbltxt7.Text + "') ");
                }
            }
        }
        if (txt8.Visible == true)
        {
            for (int p = 0; p <= dtemp.Rows.Count - 1; p++)
            {
                int tyear = System.Convert.ToInt32(txtyear.Text) - 1;
                DataTable dtcount2 = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select Temp1,m.Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + tyear + ") as Consume,m.Opening-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + tyear + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  where Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and YearNo=" + tyear + "  and m.LtypeCode='" + lbltxt8.Text + "'");
                for (int ii = 0; ii <= dtcount2.Rows.Count - 1; ii++)
                {
                    try
                    {
                        if (System.Convert.ToDecimal(dtcount2.Rows[p]["Balance"].ToString().Trim()) > 0 && txt8.ToolTip.Trim() == "Yes" && dtcount2.Rows[p]["Temp1"].ToString().Trim() != "1")
                        {
                            txt8.Text = (System.Convert.ToDecimal(txt8.Text) + System.Convert.ToDecimal(dtcount2.Rows[p]["Balance"].ToString().Trim())).ToString();
                            Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update    Mst_LeaveOpening set Temp1=NULL where empid=" + dtemp.Rows[p]["Empid"].ToString() + " and LtypeCode='" + lbltxt8.Text + "'  and YearNo=" + tyear + " ");
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                }
                if (Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " select EmpId  from  Mst_LeaveOpening  where yearno=" + YearNo + " and EmpId=" + dtemp.Rows[p]["Empid"].ToString() + " and LtypeCode='" + lbltxt8.Text + "' ").Rows.Count > 0)
                {
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update  [Mst_LeaveOpening] set  Opening=0 where   Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and YearNo=" + YearNo + "  and LtypeCode='" + lbltxt8.Text + "'");
                }
                else
                {
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "INSERT INTO [Mst_LeaveOpening]([EmpId],[LeaveTypeId],[YearNo],[Opening],[LtypeCode]) Values(" + dtemp.Rows[p]["Empid"].ToString() + "," + lbltxt8.ToolTip.ToString() + "," + YearNo + "," + System.Convert.ToDecimal(txt8.Text) + ",'" + lbltxt8.Text + "') ");
                }
            }
        }
        if (txt9.Visible == true)
        {
            for (int p = 0; p <= dtemp.Rows.Count - 1; p++)
            {
                int tyear = System.Convert.ToInt32(txtyear.Text) - 1;
                DataTable dtcount2 = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select Temp1,m.Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + tyear + ") as Consume,m.Opening-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + tyear + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  where Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and YearNo=" + tyear + "  and m.LtypeCode='" + lbltxt9.Text + "'");
                for (int ii = 0; ii <= dtcount2.Rows.Count - 1; ii++)
                {
                    try
                    {
                        if (System.Convert.ToDecimal(dtcount2.Rows[p]["Balance"].ToString().Trim()) > 0 && txt9.ToolTip.Trim() == "Yes" && dtcount2.Rows[p]["Temp1"].ToString().Trim() != "1")
                        {
                            txt9.Text = (System.Convert.ToDecimal(txt9.Text) + System.Convert.ToDecimal(dtcount2.Rows[p]["Balance"].ToString().Trim())).ToString();
                            Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update    Mst_LeaveOpening set Temp1=NULL where empid=" + dtemp.Rows[p]["Empid"].ToString() + " and LtypeCode='" + lbltxt9.Text + "'  and YearNo=" + tyear + " ");
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                }
                if (Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " select EmpId  from  Mst_LeaveOpening  where yearno=" + YearNo + " and EmpId=" + dtemp.Rows[p]["Empid"].ToString() + " and LtypeCode='" + lbltxt9.Text + "' ").Rows.Count > 0)
                {
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update  [Mst_LeaveOpening] set  Opening=0 where   Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and YearNo=" + YearNo + "  and LtypeCode='" + lbltxt9.Text + "'");
                }
                else
                {
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "INSERT INTO [Mst_LeaveOpening]([EmpId],[LeaveTypeId],[YearNo],[Opening],[LtypeCode]) Values(" + dtemp.Rows[p]["Empid"].ToString() + "," + lbltxt9.ToolTip.ToString() + "," + YearNo + "," + System.Convert.ToDecimal(txt9.Text) + ",'" + lbltxt9.Text + "') ");
                }
            }
        }
        if (txt10.Visible == true)
        {
            for (int p = 0; p <= dtemp.Rows.Count - 1; p++)
            {
                int tyear = System.Convert.ToInt32(txtyear.Text) - 1;
                DataTable dtcount2 = Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), "Select Temp1,m.Opening,(select isnull(sum(LeaveAmount),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + tyear + ") as Consume,m.Opening-(select isnull(sum(LeaveValue),0) as TotalConsume  from TRan_Attendance Where  LeaveCode=m.LTypeCode and Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and year(DateOffice)=" + tyear + ") as Balance, m.LTypeCode as Leave from  Mst_LeaveOpening m  where Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and YearNo=" + tyear + "  and m.LtypeCode='" + lbltxt10.Text + "'");
                for (int ii = 0; ii <= dtcount2.Rows.Count - 1; ii++)
                {
                    try
                    {
                        if (System.Convert.ToDecimal(dtcount2.Rows[p]["Balance"].ToString().Trim()) > 0 && txt10.ToolTip.Trim() == "Yes" && dtcount2.Rows[p]["Temp1"].ToString().Trim() != "1")
                        {
                            txt10.Text = (System.Convert.ToDecimal(txt10.Text) + System.Convert.ToDecimal(dtcount2.Rows[p]["Balance"].ToString().Trim())).ToString();
                            Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update    Mst_LeaveOpening set Temp1=NULL where empid=" + dtemp.Rows[p]["Empid"].ToString() + " and LtypeCode='" + lbltxt10.Text + "'  and YearNo=" + tyear + " ");
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                }
                if (Database.ExecuteTextDataTable(System.Web.HttpContext.Current.Session["con"].ToString(), " select EmpId  from  Mst_LeaveOpening  where yearno=" + YearNo + " and EmpId=" + dtemp.Rows[p]["Empid"].ToString() + " and LtypeCode='" + lbltxt10.Text + "' ").Rows.Count > 0)
                {
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "update  [Mst_LeaveOpening] set  Opening=0 where   Empid=" + dtemp.Rows[p]["Empid"].ToString() + " and YearNo=" + YearNo + "  and LtypeCode='" + lbltxt10.Text + "'");
                }
                else
                {
                    Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "INSERT INTO [Mst_LeaveOpening]([EmpId],[LeaveTypeId],[YearNo],[Opening],[LtypeCode]) Values(" + dtemp.Rows[p]["Empid"].ToString() + "," + lbltxt10.ToolTip.ToString() + "," + YearNo + "," + System.Convert.ToDecimal(txt10.Text) + ",'" + lbltxt10.Text + "') ");
                }
            }
        }
        txt1.Text = "0";
        txt2.Text = "0";
        txt3.Text = "0";
        txt4.Text = "0";
        txt5.Text = "0";
        txt6.Text = "0";
        txt7.Text = "0";
        txt8.Text = "0";
        txt9.Text = "0";
        txt10.Text = "0";
        BindData(1);
        string Cs2 = "<script> alert('Message: Leave balance has been successfully cleared.')</script>";
        Page.RegisterStartupScript("vv", Cs2.ToString());
    }

    protected void Btn_OLd_leaveEntry_Click(object sender, EventArgs e)
    {
        Response.Redirect("LeaveBalance_Entry.aspx");
        return;
    }
    protected void Button1_Click1(object sender, EventArgs e)
    {
        string empid = "";
        foreach (ListItem li in lstBoxTest.Items)
        {
            int selectedId;
            if (li.Selected && int.TryParse(li.Value, out selectedId))
            {
                empid = empid + selectedId.ToString() + ",";
            }
        }
        if (empid.Length > 1)
        {
            empid = empid.Remove(empid.Length - 1);
        }
        if (empid.Length < 1)
        {
            String csname1 = "vv";
            System.Text.StringBuilder cstext1 = new System.Text.StringBuilder();
            cstext1.Append("<script> alert('Message: Please select any one employee')</script>");
            Page.RegisterStartupScript(csname1, cstext1.ToString());

            return;
        }
        try
        {
            Database.ExecuteText(System.Web.HttpContext.Current.Session["con"].ToString(), "Delete from Mst_LeaveOpening where  LTypeCode='" + cboleavename.SelectedValue.ToString().Replace("'", "''") + "' and empid in(" + empid + ")");
        }
        catch (Exception ex)
        {

        }
        string Cs2 = "<script> alert('Message: Leave balances have been successfully cleared..')</script>";
        Page.RegisterStartupScript("vv", Cs2.ToString());

        BindData(1);
    }
    protected void Button2_Click1(object sender, EventArgs e)
    {
        Response.Redirect("Monthly_LeaveForward.aspx");
    }

}
