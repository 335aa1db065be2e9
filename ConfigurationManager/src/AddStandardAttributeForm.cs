/*
 * Dialog for entering a standard, non-vendor RADIUS attribute as a CustomRadiusAttribute: a known
 * name or a type number 1-255, a value, and a data type. Load fills the name list from
 * GetConfigurableAttributeNames and a fixed data type list. Picking a name switches the data type
 * to that attribute's default, and OK validates every field before writing type, name, value and
 * data type into the attribute. Assigning Attribute before showing puts the dialog in edit mode,
 * and after OK the caller reads Attribute, which is the same object updated in place or a new one
 * when none was assigned.
 */
using System;
using System.Net;
using System.Windows.Forms;
using DalveVan.Radius;

namespace ConfigurationManager
{
    public partial class AddStandardAttributeForm : Form
    {
        public CustomRadiusAttribute Attribute
        {
            get { return _attribute; }
            set
            {
                _attribute = value;
                // Edit mode means only that a non-null attribute was assigned.
                // PopulateFromAttribute runs here and again in Load, because before Load both
                // lists are empty, so at this point only the type number can be shown and the data
                // type selection finds no match.
                _isEditMode = value != null;
                if (_isEditMode)
                {
                    PopulateFromAttribute();
                }
            }
        }

        private CustomRadiusAttribute _attribute;
        private bool _isEditMode;

        public AddStandardAttributeForm()
        {
            InitializeComponent();
        }

        private void AddStandardAttributeForm_Load(object sender, EventArgs e)
        {
            // Populate attribute name combo box
            comboBoxAttributeName.Items.Clear();
            foreach (string attrName in CustomRadiusAttribute.GetConfigurableAttributeNames())
            {
                comboBoxAttributeName.Items.Add(attrName);
            }

            // Populate data type combo box
            comboBoxDataType.Items.Clear();
            // These strings must match the case labels in buttonOK_Click and the
            // DataType.ToString() text used when populating; otherwise the selection is not found
            // and the switch default picks String.
            comboBoxDataType.Items.Add("String");
            comboBoxDataType.Items.Add("Integer");
            comboBoxDataType.Items.Add("IPv4");
            comboBoxDataType.Items.Add("Octets");
            // Selecting index 0 first makes String the starting choice before any edit values are
            // applied.
            comboBoxDataType.SelectedIndex = 0;

            if (_isEditMode)
            {
                this.Text = "Edit Standard Attribute";
                PopulateFromAttribute();
            }
            else
            {
                this.Text = "Add Standard Attribute";
            }
        }

        private void PopulateFromAttribute()
        {
            if (_attribute == null)
            {
                return;
            }

            // Set attribute name
            string attributeName = !String.IsNullOrEmpty(_attribute.Name)
                ? _attribute.Name
                : _attribute.Type.ToString();

            // An empty Name, or a name not in the list, falls back to the type number; for example
            // type 26 shows as "26", which buttonOK_Click later parses as a numeric type.
            int index = comboBoxAttributeName.FindStringExact(attributeName);
            if (index >= 0)
            {
                // Selecting the entry fires SelectedIndexChanged, which sets that attribute's
                // default data type; the stored DataType is applied afterwards, so it takes
                // precedence.
                comboBoxAttributeName.SelectedIndex = index;
            }
            else
            {
                comboBoxAttributeName.Text = _attribute.Type.ToString();
            }

            // Set value
            textBoxValue.Text = _attribute.Value;

            // Set data type
            comboBoxDataType.SelectedItem = _attribute.DataType.ToString();
        }

        private void comboBoxAttributeName_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Auto-update data type based on selected attribute
            string selectedAttr = comboBoxAttributeName.Text;
            if (String.IsNullOrEmpty(selectedAttr))
            {
                return;
            }

            byte attrType;
            CustomRadiusAttribute.AttributeDataType defaultDataType;
            bool isInternalOnly;

            // Text is read rather than SelectedItem, and a name that is not known, such as a typed
            // number, leaves the data type unchanged.
            if (CustomRadiusAttribute.TryGetAttributeInfo(selectedAttr, out attrType, out defaultDataType, out isInternalOnly))
            {
                comboBoxDataType.SelectedItem = defaultDataType.ToString();
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Validate attribute name
            string attributeName = comboBoxAttributeName.Text.Trim();
            if (String.IsNullOrEmpty(attributeName))
            {
                MessageBox.Show("Please select or enter an attribute type.",
                    "Validation Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                comboBoxAttributeName.Focus();
                return;
            }

            // Validate value
            string value = textBoxValue.Text.Trim();
            if (String.IsNullOrEmpty(value))
            {
                MessageBox.Show("Please enter a value.",
                    "Validation Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                textBoxValue.Focus();
                return;
            }

            // Try to determine attribute type - first check if it's a number
            byte attrType;
            string customName = String.Empty;
            CustomRadiusAttribute.AttributeDataType dataType;
            bool isInternalOnly;

            // A number is taken as a type. "0" is rejected below, while a value above 255 such as
            // "300" fails Byte.TryParse, is then looked up as a name and gets the unknown-name
            // message.
            if (Byte.TryParse(attributeName, out attrType))
            {
                // Numeric type - validate range
                if (attrType == 0)
                {
                    MessageBox.Show("Attribute type must be between 1 and 255.",
                        "Validation Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    comboBoxAttributeName.Focus();
                    return;
                }

                isInternalOnly = CustomRadiusAttribute.IsInternalOnlyType(attrType);
                dataType = CustomRadiusAttribute.GetDefaultDataType(attrType);
            }
            else
            {
                // Named attribute - look up the type
                if (!CustomRadiusAttribute.TryGetAttributeInfo(attributeName, out attrType, out dataType, out isInternalOnly))
                {
                    MessageBox.Show("Unknown attribute name: '" + attributeName + "'.\n\n" +
                        "Please select a known attribute from the dropdown or enter a numeric type (1-255).",
                        "Validation Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    comboBoxAttributeName.Focus();
                    return;
                }
                // Only names found by lookup are stored in Name; a numeric entry leaves Name
                // empty.
                customName = attributeName;
            }

            // Check if this is an internal-only attribute that cannot be configured
            if (isInternalOnly)
            {
                MessageBox.Show("The attribute '" + attributeName + "' (type " + attrType + ") is handled internally by the RADIUS server " +
                    "and cannot be set via custom attributes.\n\n" +
                    "Internal attributes include: User-Name, User-Password, CHAP-Password, Reply-Message, State, Proxy-State, and Message-Authenticator.",
                    "Internal Attribute", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                comboBoxAttributeName.Focus();
                return;
            }

            // Get data type from combo box (allow override)
            string selectedDataType = comboBoxDataType.SelectedItem?.ToString() ?? "String";
            switch (selectedDataType)
            {
                case "Integer":
                    dataType = CustomRadiusAttribute.AttributeDataType.Integer;
                    // Validate integer value
                    uint intValue;
                    if (!UInt32.TryParse(value, out intValue))
                    {
                        MessageBox.Show("Value must be a valid unsigned integer for Integer data type.",
                            "Validation Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        textBoxValue.Focus();
                        return;
                    }
                    break;
                case "IPv4":
                    dataType = CustomRadiusAttribute.AttributeDataType.IPv4;
                    // Validate IP address
                    IPAddress ipAddress;
                    // IPAddress.TryParse also accepts IPv6 text, so the address family check
                    // limits this to IPv4.
                    if (!IPAddress.TryParse(value, out ipAddress) ||
                        ipAddress.AddressFamily != System.Net.Sockets.AddressFamily.InterNetwork)
                    {
                        MessageBox.Show("Value must be a valid IPv4 address (e.g., 192.168.1.1).",
                            "Validation Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        textBoxValue.Focus();
                        return;
                    }
                    break;
                // Octets and String values are stored as entered, with no format check here.
                case "Octets":
                    dataType = CustomRadiusAttribute.AttributeDataType.Octets;
                    break;
                default:
                    dataType = CustomRadiusAttribute.AttributeDataType.String;
                    break;
            }

            // Create or update attribute
            if (_attribute == null)
            {
                _attribute = new CustomRadiusAttribute();
            }

            // An existing attribute is overwritten in place, including Name, so saving an edit
            // with a numeric type clears a previously stored name; both vendor fields are reset on
            // every save.
            _attribute.Type = attrType;
            _attribute.Name = customName;
            _attribute.Value = value;
            _attribute.DataType = dataType;
            _attribute.VendorId = 0;  // Standard attribute, no vendor
            _attribute.VendorType = 0;

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Cancel returns before anything is written, so an assigned attribute keeps its
            // original values.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
