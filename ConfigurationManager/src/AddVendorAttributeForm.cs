/*
 * Collects a vendor-specific attribute's vendor ID, vendor type, optional name, value and data
 * type, validates them, and writes them into a CustomRadiusAttribute. A caller assigns Attribute
 * to edit an existing object, or leaves it null to create a new one. The Load handler fills the
 * data type list and, in edit mode, copies the attribute's fields into the controls. On OK the
 * checked fields are written into that same object, so an edited attribute changes in place, and
 * the caller reads it back through Attribute after DialogResult.OK.
 */
using System;
using System.Windows.Forms;
using DalveVan.Radius;

namespace ConfigurationManager
{
    /// <summary>
    /// Dialog form for adding/editing vendor-specific attributes
    /// </summary>
    public partial class AddVendorAttributeForm : Form
    {
        private CustomRadiusAttribute _attribute;
        private bool _isEditMode;

        /// <summary>
        /// Gets the attribute created or edited in this form
        /// </summary>
        public CustomRadiusAttribute Attribute
        {
            get { return _attribute; }
            set
            {
                _attribute = value;
                // Edit mode simply tracks whether a non-null attribute was assigned; assigning
                // null returns to add mode without clearing the controls.
                _isEditMode = value != null;
                if (_isEditMode)
                {
                    // This can run before Load has added the data type items, in which case the
                    // data type cannot be selected yet; Load calls PopulateFromAttribute again
                    // once the items exist.
                    PopulateFromAttribute();
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the AddVendorAttributeForm class
        /// </summary>
        public AddVendorAttributeForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Form load event handler
        /// </summary>
        private void AddVendorAttributeForm_Load(object sender, EventArgs e)
        {
            // Populate data type combo box
            comboBoxDataType.Items.Clear();
            // These texts must match the cases of the switch in buttonOK_Click, where any other
            // text becomes String, and the DataType names that PopulateFromAttribute selects by.
            comboBoxDataType.Items.Add("String");
            comboBoxDataType.Items.Add("Integer");
            comboBoxDataType.Items.Add("IPv4");
            comboBoxDataType.Items.Add("Octets");
            // Starting on String keeps SelectedItem non-null in add mode.
            comboBoxDataType.SelectedIndex = 0;

            // Update form title based on mode
            if (_isEditMode)
            {
                this.Text = "Edit Vendor Attribute";
                // Runs after the items are added, so the attribute's data type replaces the
                // default String selection.
                PopulateFromAttribute();
            }
            else
            {
                this.Text = "Add Vendor Attribute";
            }
        }

        /// <summary>
        /// Populates form fields from an existing attribute (for edit mode)
        /// </summary>
        private void PopulateFromAttribute()
        {
            if (_attribute == null) return;

            // If DataType.ToString() matches no item, the combo box keeps its current selection.
            textBoxVendorId.Text = _attribute.VendorId.ToString();
            textBoxVendorType.Text = _attribute.VendorType.ToString();
            textBoxName.Text = _attribute.Name;
            textBoxValue.Text = _attribute.Value;

            // Set data type dropdown
            comboBoxDataType.SelectedItem = _attribute.DataType.ToString();
        }

        /// <summary>
        /// Vendor ID text changed event - shows vendor name hint
        /// </summary>
        private void textBoxVendorId_TextChanged(object sender, EventArgs e)
        {
            // GetVendorName returning "Vendor" is treated as an unknown ID, so the example hint is
            // restored rather than showing "(Vendor)".
            if (int.TryParse(textBoxVendorId.Text, out int vendorId))
            {
                string vendorName = CustomRadiusAttribute.GetVendorName(vendorId);
                if (vendorName != "Vendor")
                {
                    labelVendorIdHint.Text = $"({vendorName})";
                }
                else
                {
                    labelVendorIdHint.Text = "(e.g., 9=Cisco, 311=Microsoft)";
                }
            }
            else
            {
                labelVendorIdHint.Text = "(e.g., 9=Cisco, 311=Microsoft)";
            }
        }

        /// <summary>
        /// OK button click handler - validates and closes dialog
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Validate Vendor ID
            if (!int.TryParse(textBoxVendorId.Text.Trim(), out int vendorId) || vendorId <= 0)
            {
                // Zero, negative and non-numeric IDs are rejected, e.g. "0", "-5" or "abc".
                MessageBox.Show("Please enter a valid Vendor ID (positive integer).",
                    "Validation Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                textBoxVendorId.Focus();
                return;
            }

            // Validate Vendor Type
            if (!byte.TryParse(textBoxVendorType.Text.Trim(), out byte vendorType) || vendorType == 0)
            {
                // byte.TryParse already rejects values above 255 such as "256"; excluding zero
                // leaves the range 1 to 255.
                MessageBox.Show("Please enter a valid Vendor Type (1-255).",
                    "Validation Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                textBoxVendorType.Focus();
                return;
            }

            // Validate Value
            string value = textBoxValue.Text.Trim();
            // The value is trimmed first, so whitespace-only input counts as empty.
            if (string.IsNullOrEmpty(value))
            {
                MessageBox.Show("Please enter a value.",
                    "Validation Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                textBoxValue.Focus();
                return;
            }

            // Parse data type and validate value format
            string dataTypeStr = comboBoxDataType.SelectedItem?.ToString() ?? "String";
            CustomRadiusAttribute.AttributeDataType dataType;

            // Integer accepts 0 to 4294967295, so "-1" fails; IPAddress.TryParse also accepts
            // IPv6, hence the address family check that rejects "::1"; Octets gets no format
            // check.
            switch (dataTypeStr)
            {
                case "Integer":
                    dataType = CustomRadiusAttribute.AttributeDataType.Integer;
                    if (!uint.TryParse(value, out _))
                    {
                        MessageBox.Show("Value must be a valid unsigned integer for Integer data type.",
                            "Validation Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        textBoxValue.Focus();
                        return;
                    }
                    break;

                case "IPv4":
                    dataType = CustomRadiusAttribute.AttributeDataType.IPv4;
                    if (!System.Net.IPAddress.TryParse(value, out var ip) ||
                        ip.AddressFamily != System.Net.Sockets.AddressFamily.InterNetwork)
                    {
                        MessageBox.Show("Value must be a valid IPv4 address (e.g., 192.168.1.1).",
                            "Validation Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        textBoxValue.Focus();
                        return;
                    }
                    break;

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
                // A new object is created only in add mode; in edit mode the caller's object is
                // modified directly.
                _attribute = new CustomRadiusAttribute();
            }

            // Type is always set to Vendor_Specific, whatever the attribute held before.
            _attribute.Type = (byte)RadiusMessage.RequestResponseAttributeType.Vendor_Specific;
            // The name may be left empty.
            _attribute.Name = textBoxName.Text.Trim();
            _attribute.Value = value;
            _attribute.DataType = dataType;
            _attribute.VendorId = vendorId;
            _attribute.VendorType = vendorType;

            // Nothing is written to the attribute unless every check above has passed.
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Cancel button click handler
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // The existing attribute is left as it was, since only buttonOK_Click writes to it.
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
