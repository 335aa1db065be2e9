/*
 * Plain data holders for partners, users, devices, FIDO security keys, event results,
 * directory-sync batches and license details, with no behaviour except in LicenseInfo and the date
 * formatting of U2FKeys. LicenseInfo answers feature and tenancy questions. A license of version 2
 * or later that carries product information is checked against the product's component and
 * platform lists and its MultiTenantInstall flag. An older license, or one with no product, allows
 * every non-empty component or platform and takes tenancy from HostedInstall. IsValid looks only
 * at the status text and the evaluation flags.
 */
using System;

namespace QuariVo
{
    #region Classes

    public class Partner {
        
        #region Constructors (1) 

        public Partner()
        {
        }

        #endregion Constructors

        #region Properties (2) 

        public int PartnerId { get; set; }
        public string Username { get; set; }

        #endregion Properties
    }

    // User Management Class Going to hold user infomration to be passed around
    public class User {
        #region Constructors (1) 

        public User()
        {
        }

        #endregion Constructors

        #region Properties (16) 

        public bool BypassMFA { get; set; }

        public string CellPhone { get; set; }

        public Device[] Devices { get; set; }

        public string Disabled_Date { get; set; }

        public string Email { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string LoginName { get; set; }

        public string Role { get; set; }

        public int Id { get; set; }

        public int PartnerId { get; set; }

        public string PasswordExpirationDate { get; set; }

        public bool PasswordReset { get; set; }

        public int Status { get; set; }

        public string TimeZone { get; set; }

        public int TimeZoneOffset { get; set; }

        #endregion Properties
    }

    public class GetVerifyMethods
    {
        public string[] methods { get; set; }
    }

    public class UserListItem
    {
    #region Constructors (1) 

    public UserListItem() {
        }

    #endregion Constructors

    #region Properties (2) 

    public int Id { get; set; }

    public string LoginName { get; set; }

    #endregion Properties
}

    public class Device
    {
    #region Properties (12) 

    public short ActivationStatus { get; set; }

    public short DeviceType { get; set; }

    public string Email { get; set; }

    public int Id { get; set; }

    public int OtpLength { get; set; }

    public int OtpType { get; set; }

    public int PartnerId { get; set; }

    public string PrintedSerialNumber { get; set; }

    public short Status { get; set; }

    public string TokenAlias { get; set; }

    public string TokenID { get; set; }

    public string Username { get; set; }

    #endregion Properties

    #region Constructors (1) 

    public Device()
    {
    }

    #endregion Constructors
}

    #region FIDO Information Management class

    public class U2FKeys
    {
    #region Properties (9) 

    public string AppId { get; set; }

    public string LastUpdateDateFormatted
    {
        // Uses a 12-hour clock with the current culture's AM/PM designator; for example, 14:05:09
        // gives 02:05:09 followed by the afternoon designator.
        get { return this.LastUpdateDate.ToString("MM/dd/yyyy hh:mm:ss tt"); }
    }

    public int Id { get; set; }

    public string KeyHandle { get; set; }

    public DateTime LastUpdateDate { get; set; }

    public string SecurityKeyName { get; set; }

    public int State { get; set; }

    public string StatusDisplay { get; set; }

    public string Version { get; set; }

    #endregion Properties
}

    #endregion FIDO Management class

    #region Event Summary

    public class EventSyncItem
    {
    #region Constructors (1) 

    public EventSyncItem()
        {
        }

    #endregion Constructors

    #region Properties (3) 

    public string Message { get; set; }

    public int ResultCode { get; set; }

    public int Severity { get; set; }

    #endregion Properties
}

    #endregion Event Summary

    public class DirectorySyncUser
    {
    #region Properties (8) 

    /// <summary>
    /// Every string property starts as empty rather than null, so readers need no null checks
    /// unless someone sets null.
    /// </summary>
    public string AdditionalStatusInfo { get; set; } = string.Empty;

    public string Email { get; set; } = string.Empty;

    /// <summary>
    /// Nullable, but defaults to true, so a new user counts as enabled until set otherwise.
    /// </summary>
    public bool? Enabled { get; set; } = true;

    public string GivenName { get; set; } = string.Empty;

    public string MobileNumber { get; set; } = string.Empty;

    public string SirName { get; set; } = string.Empty;

    public short Status { get; set; }

    public string Username { get; set; } = string.Empty;

    #endregion Properties
}

    public class DirectorySyncHeader
    {
    #region Constructors (1) 

    public DirectorySyncHeader()
    {
    }

    #endregion Constructors

    #region Properties (6) 

    public bool last { get; set; }

    public DirectorySyncUser[] adusers { get; set; }

    /// <summary>
    /// Preset to "directory_sync_start"; a new header carries this value until the caller changes
    /// it.
    /// </summary>
    public string type { get; set; } = "directory_sync_start";

    public int group { get; set; }

    public bool CreateToken { get; set; }

    public DirectorySyncHeaderToken TokenSettings { get; set; }

    #endregion Properties
}

    public class DirectorySyncHeaderToken
    {
    #region Constructors (1) 

    public DirectorySyncHeaderToken()
    {
    }

    #endregion Constructors

    #region Properties (4) 

    public int TokenType { get; set; }

    public int TokenAuthType { get; set; }

    public int TokenOtpWindow { get; set; }

    public int TokenOtpDrift { get; set; }

    #endregion Properties
}

public class LicenseInfo
{
    #region Constructors (1) 

    public LicenseInfo()
    {
    }

    #endregion Constructors

    #region Properties (14) 

    public int LicenseVersion { get; set; }

    public string LicenseStatus { get; set; }

    public string ExpirationDate { get; set; }

    public bool HasExpirationDate { get; set; }

    public int MaxUsers { get; set; }

    public bool HostedInstall { get; set; }

    public bool CommunityEdition { get; set; }

    public bool Evaluation { get; set; }

    public bool EvaluationExpired { get; set; }

    public short DaysUsed { get; set; }

    public short MaxDays { get; set; }

    public LicenseProductInfo Product { get; set; }

    public LicenseCompanyInfo Company { get; set; }

    public LicenseLicensingInfo Licensing { get; set; }
    #endregion Properties

    #region Methods (5) 

    // Public Methods (5) 

    public bool IsComponentAvailable(string component)
    {
        // An empty or null name is never available, even on a license that otherwise allows
        // everything.
        if (string.IsNullOrEmpty(component))
        {
            return false;
        }

        // Older licenses, or ones without product data or a component list, restrict nothing: any
        // non-empty name returns true.
        if (LicenseVersion < 2 || Product == null || Product.ComponentList == null)
        {
            return true;
        }

        foreach (string component1 in Product.ComponentList)
        {
            // The match ignores case, so a list holding "A" accepts "a"; if nothing matches after
            // the loop, the result is false.
            if (string.Equals(component1, component, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
        }

        return false;
    }

    public bool IsPlatformAvailable(string platform)
    {
        if (string.IsNullOrEmpty(platform))
        {
            return false;
        }

        // Same rule as IsComponentAvailable, applied to the platform list.
        if (LicenseVersion < 2 || Product == null || Product.PlatformList == null)
        {
            return true;
        }

        foreach (string platform1 in Product.PlatformList)
        {
            if (string.Equals(platform1, platform, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
        }

        return false;
    }

    public bool IsInstallationType(string installationType)
    {
        if (string.IsNullOrEmpty(installationType))
        {
            return false;
        }

        // Only these two phrases, in any letter case, are known; any other text returns false.
        if (string.Equals(installationType, "Multi-Tenant Install", StringComparison.OrdinalIgnoreCase))
        {
            // A version 2 license with product data decides from the product flag, otherwise
            // HostedInstall does; GetInstallationType makes the same choice, so
            // IsInstallationType(GetInstallationType()) is always true.
            if (LicenseVersion >= 2 && Product != null)
            {
                return Product.MultiTenantInstall; 
            }

            return HostedInstall;
        }
        if (string.Equals(installationType, "Single Tenant Install", StringComparison.OrdinalIgnoreCase))
        {
            if (LicenseVersion >= 2 && Product != null)
            {
                return !Product.MultiTenantInstall; 
            }

            return !HostedInstall;
        }

        return false;
    }

    public bool IsValid()
    {
        if (string.IsNullOrEmpty(LicenseStatus))
        {
            return false;
        }

        // The status must be "Valid" in any letter case, so "valid" passes while "Expired" fails.
        if (!string.Equals(LicenseStatus, "Valid", StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        // EvaluationExpired only counts on an evaluation license; ExpirationDate, DaysUsed and
        // MaxDays are not checked here.
        if (Evaluation && EvaluationExpired)
        {
            return false;
        }

        return true;
    }

    public string GetInstallationType()
    {
        bool multiTenant;
        if (LicenseVersion >= 2 && Product != null)
        {
            multiTenant = Product.MultiTenantInstall;
        }
        else
        {
            multiTenant = HostedInstall;
        }

        // Returns one of the two phrases that IsInstallationType accepts.
        if (!multiTenant)
        {
            return "Single Tenant Install";
        }

        return "Multi-Tenant Install";
    }

    #endregion Methods
}

public class LicenseProductInfo
{
    #region Constructors (1) 

    public LicenseProductInfo()
    {
    }

    #endregion Constructors

    #region Properties (8) 

    public string Name { get; set; }

    public string Edition { get; set; }

    public string Version { get; set; }

    public int MaxTokens { get; set; }

    public int MaxUsers { get; set; }

    public bool MultiTenantInstall { get; set; }

    /// <summary>
    /// To LicenseInfo, a null list means no restriction, while an empty array lets nothing through.
    /// </summary>
    public string[] ComponentList { get; set; }

    public string[] PlatformList { get; set; }
    #endregion Properties
}

public class LicenseCompanyInfo
{
    #region Constructors (1) 

    public LicenseCompanyInfo()
    {
    }

    #endregion Constructors

    #region Properties (3) 

    public string Name { get; set; }

    public string Contact { get; set; }

    public string Email { get; set; }
    #endregion Properties
}

public class LicenseLicensingInfo
{
    #region Constructors (1) 

    public LicenseLicensingInfo()
    {
    }

    #endregion Constructors

    #region Properties (3) 

    public string IssueDate { get; set; }

    public string LicenseKey { get; set; }

    public bool BypassHostNameValidation { get; set; }
    #endregion Properties
}
#endregion Classes
}
