#pragma warning disable 1591

    
    
    /// <summary>
    /// MachineManagements 的类
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
    /// </remarks>
    public partial class MachineManagements {
        
        /// <summary>
        /// lbloldsrno 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label lbloldsrno;
        
        /// <summary>
        /// lblAddEditMachine 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label lblAddEditMachine;
        
        /// <summary>
        /// Label1 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label Label1;
        
        /// <summary>
        /// Label39 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label Label39;
        
        /// <summary>
        /// txtmachineno 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.TextBox txtmachineno;
        
        /// <summary>
        /// lblMachineType 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label lblMachineType;
        
        /// <summary>
        /// cbomachinetype 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.DropDownList cbomachinetype;
        
        /// <summary>
        /// Label38 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label Label38;
        
        /// <summary>
        /// txtmachineip 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.TextBox txtmachineip;
        
        /// <summary>
        /// lblPortNo 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label lblPortNo;
        
        /// <summary>
        /// txtportno 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.TextBox txtportno;
        
        /// <summary>
        /// lblMachineName 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label lblMachineName;
        
        /// <summary>
        /// txtpwd 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.TextBox txtpwd;
        
        /// <summary>
        /// lblBranchName 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label lblBranchName;
        
        /// <summary>
        /// CboBranch 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.DropDownList CboBranch;
        
        /// <summary>
        /// lblInOutOnlyforAccessControl 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label lblInOutOnlyforAccessControl;
        
        /// <summary>
        /// DropDownList1 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.DropDownList DropDownList1;
        
        /// <summary>
        /// Label2 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label Label2;
        
        /// <summary>
        /// txtDeviceId 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.TextBox txtDeviceId;
        
        /// <summary>
        /// lblSelectCountrieTimeZone 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Label lblSelectCountrieTimeZone;
        
        /// <summary>
        /// DropDownList2 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.DropDownList DropDownList2;
        
        /// <summary>
        /// txttimezone 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl txttimezone;
        
        /// <summary>
        /// productimg 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.HtmlControls.HtmlImage productimg;
        
        /// <summary>
        /// cmdsave 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Button cmdsave;
        
        /// <summary>
        /// cmdcancel 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.WebControls.Button cmdcancel;
        
        /// <summary>
        /// MachineManagement12 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段定义。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl MachineManagement12;
        
        /// <summary>
        /// Profile 属性。
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// ApplicationInstance 属性。
        /// </summary>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
    }

#pragma warning restore 1591
