// Replacement for AjaxControlToolkit's CascadingDropDown extender and CascadingDropDownNameValue.
// Instead of filling the target drop-down from script, the extender calls the list method
// (ServicePath + ServiceMethod, or a static page method) on the server before rendering, with the
// same knownCategoryValues text ("Company:3;Branch:5;") the toolkit sends, and fills the target's
// items; a parent drop-down posts back when changed so its children are filled again.
using System;
using System.Collections.Specialized;
using System.Reflection;
using System.Web;
using System.Web.Compilation;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    [Serializable]
    public class CascadingDropDownNameValue
    {
        public string name;
        public string value;
        public bool isDefaultValue;

        public CascadingDropDownNameValue()
        {
        }

        public CascadingDropDownNameValue(string name, string value)
        {
            this.name = name;
            this.value = value;
        }

        public CascadingDropDownNameValue(string name, string value, bool defaultValue)
            : this(name, value)
        {
            isDefaultValue = defaultValue;
        }
    }

    [ParseChildren(true)]
    [PersistChildren(false)]
    public class CascadingDropDown : Control
    {
        public string TargetControlID
        {
            get { return (string)ViewState["TargetControlID"] ?? ""; }
            set { ViewState["TargetControlID"] = value; }
        }

        public string ParentControlID
        {
            get { return (string)ViewState["ParentControlID"] ?? ""; }
            set { ViewState["ParentControlID"] = value; }
        }

        public string Category
        {
            get { return (string)ViewState["Category"] ?? ""; }
            set { ViewState["Category"] = value; }
        }

        public string PromptText
        {
            get { return (string)ViewState["PromptText"] ?? ""; }
            set { ViewState["PromptText"] = value; }
        }

        public string PromptValue
        {
            get { return (string)ViewState["PromptValue"] ?? ""; }
            set { ViewState["PromptValue"] = value; }
        }

        public string EmptyText
        {
            get { return (string)ViewState["EmptyText"] ?? ""; }
            set { ViewState["EmptyText"] = value; }
        }

        public string EmptyValue
        {
            get { return (string)ViewState["EmptyValue"] ?? ""; }
            set { ViewState["EmptyValue"] = value; }
        }

        /// <summary>
        /// LoadingText is kept only in a field, not in view state like the other settings, and
        /// nothing here ever shows it, whereas the toolkit keeps it with the extender's properties
        /// and puts it in the list while the service call is running.
        /// </summary>
        public string LoadingText { get; set; }

        public string ServicePath
        {
            get { return (string)ViewState["ServicePath"] ?? ""; }
            set { ViewState["ServicePath"] = value; }
        }

        public string ServiceMethod
        {
            get { return (string)ViewState["ServiceMethod"] ?? ""; }
            set { ViewState["ServiceMethod"] = value; }
        }

        public string ContextKey
        {
            get { return (string)ViewState["ContextKey"]; }
            set { ViewState["ContextKey"] = value; }
        }

        public bool UseContextKey
        {
            get { return ViewState["UseContextKey"] != null && (bool)ViewState["UseContextKey"]; }
            set { ViewState["UseContextKey"] = value; }
        }

        public string SelectedValue
        {
            get { return (string)ViewState["SelectedValue"] ?? ""; }
            set { ViewState["SelectedValue"] = value; }
        }

        public static StringDictionary ParseKnownCategoryValuesString(string knownCategoryValues)
        {
            if (knownCategoryValues == null)
            {
                throw new ArgumentNullException("knownCategoryValues");
            }
            StringDictionary dictionary = new StringDictionary();
            foreach (string knownCategoryValue in knownCategoryValues.Split(';'))
            {
                string[] knownCategoryValuePair = knownCategoryValue.Split(':');
                if (knownCategoryValuePair.Length == 2)
                {
                    dictionary.Add(knownCategoryValuePair[0], knownCategoryValuePair[1]);
                }
            }
            return dictionary;
        }

        private DropDownList Target
        {
            get { return NamingContainer.FindControl(TargetControlID) as DropDownList; }
        }

        private CascadingDropDown ParentExtender
        {
            get
            {
                if (ParentControlID.Length == 0) return null;
                foreach (Control control in NamingContainer.Controls)
                {
                    CascadingDropDown other = FindExtender(control, ParentControlID);
                    if (other != null) return other;
                }
                return null;
            }
        }

        private static CascadingDropDown FindExtender(Control control, string targetId)
        {
            CascadingDropDown extender = control as CascadingDropDown;
            if (extender != null && extender.TargetControlID == targetId) return extender;
            if (control is INamingContainer) return null;
            foreach (Control child in control.Controls)
            {
                extender = FindExtender(child, targetId);
                if (extender != null) return extender;
            }
            return null;
        }

        // The parent's chain of "Category:value;" pairs, as the toolkit builds it; null while a
        // parent has nothing chosen.
        private string KnownCategoryValues()
        {
            CascadingDropDown parent = ParentExtender;
            if (parent == null) return "";
            string parentKnown = parent.KnownCategoryValues();
            DropDownList parentList = parent.Target;
            if (parentKnown == null || parentList == null || parentList.SelectedValue.Length == 0 || parentList.SelectedValue == parent.PromptValue)
            {
                return null;
            }
            return parentKnown + parent.Category + ":" + parentList.SelectedValue + ";";
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            CascadingDropDown parent = ParentExtender;
            if (parent != null && parent.Target != null)
            {
                parent.Target.AutoPostBack = true;
            }
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            DropDownList target = Target;
            if (target == null || !Visible) return;
            if (ParentExtender != null)
            {
                // A parent filled in this same request (first load) has to be filled first.
                ParentExtender.Fill();
            }
            Fill();
        }

        private void Fill()
        {
            DropDownList target = Target;
            string known = KnownCategoryValues();
            string filled = (string)ViewState["Filled"];
            if (target == null || (known ?? "\u0001") == filled && target.Items.Count > 0) return;
            ViewState["Filled"] = known ?? "\u0001";

            string selected = target.SelectedValue.Length > 0 ? target.SelectedValue : SelectedValue;
            target.Items.Clear();
            if (PromptText.Length > 0)
            {
                target.Items.Add(new ListItem(PromptText, PromptValue));
            }
            if (known == null) return;

            CascadingDropDownNameValue[] values = CallService(known);
            if ((values == null || values.Length == 0) && EmptyText.Length > 0)
            {
                target.Items.Add(new ListItem(EmptyText, EmptyValue));
                return;
            }
            if (values == null) return;
            foreach (CascadingDropDownNameValue value in values)
            {
                ListItem item = new ListItem(value.name, value.value);
                target.Items.Add(item);
                if (value.isDefaultValue && selected.Length == 0) selected = value.value;
            }
            ListItem selectedItem = target.Items.FindByValue(selected);
            target.ClearSelection();
            if (selectedItem != null) selectedItem.Selected = true;
        }

        private CascadingDropDownNameValue[] CallService(string knownCategoryValues)
        {
            Type serviceType;
            object service = null;
            if (ServicePath.Length == 0)
            {
                serviceType = Page.GetType();
            }
            else
            {
                // The service path is compiled and its method is called directly in this process,
                // so no web request is made and the class needs neither ScriptService nor
                // WebMethod. The toolkit instead calls the path from script as a script web
                // service.
                serviceType = BuildManager.GetCompiledType(ResolveUrl(ServicePath));
            }
            // Any public method of the type or its base types matches, whatever the case of its
            // name; the toolkit's page methods must also carry WebMethod.
            MethodInfo method = serviceType.GetMethod(ServiceMethod, BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance | BindingFlags.FlattenHierarchy | BindingFlags.IgnoreCase);
            if (method == null)
            {
                throw new InvalidOperationException("The service method '" + ServiceMethod + "' was not found.");
            }
            // A non-static method is called on a new instance made with the parameterless
            // constructor, where the toolkit accepts only static page methods.
            if (!method.IsStatic)
            {
                service = Activator.CreateInstance(serviceType);
            }
            object[] args = UseContextKey
                ? new object[] { knownCategoryValues, Category, ContextKey }
                : new object[] { knownCategoryValues, Category };
            return (CascadingDropDownNameValue[])method.Invoke(service, args);
        }
    }
}
