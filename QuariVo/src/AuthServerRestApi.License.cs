/*
 * Requests the server's license details over REST and maps the JSON reply into a LicenseInfo
 * object. GetLicense builds the request body by hand in a StringBuilder, adding account fields
 * through AddServerAccountInfo and a "type" property, traces it, sends it to EndPoint and checks
 * the reply code with GetReponseCode. The flat license fields are read only when that check
 * passes, and the nested product, company and licensing objects only when the license version is
 * 2. Any exception is recorded in _errorMsg and ErrorCode instead of being thrown.
 */
using System;
using Newtonsoft.Json;

namespace QuariVo
{
    public partial class AuthServerRestApi
    {
        public bool GetLicense (out LicenseInfo licenseInfo)
        {
            bool bResult = false;
            var sb = new System.Text.StringBuilder();

            // The out parameter must be assigned on every path, so it starts as null and stays
            // null after a send failure, a failed response code or an exception raised while the
            // flat fields are read.
            licenseInfo = null;

            try
            {
                sb.Append("{");
                AddServerAccountInfo(sb);

                sb.Append(CreateJsonStringProperty("type", "get_license", true));

                sb.Append("}");

                WriteTraceFile("get_license", "[AuthServerRestApi] Request: {0}", sb);

                string responseMsg;
                // responseMsg holds the reply body on success and is handed to
                // FormatSendRestRequestFailed on failure.
                if (SendRestJson(sb.ToString(), out responseMsg, EndPoint))
                {
                    dynamic resp = JsonConvert.DeserializeObject(responseMsg);
                    bResult = GetReponseCode(resp, "get_license");

                    if (bResult)
                    {
                        LicenseInfo info = new LicenseInfo();

                        // Each explicit cast from the dynamic token throws if the key is missing
                        // or holds an unconvertible value, which sends control to the catch block
                        // before licenseInfo is assigned.
                        info.LicenseVersion = (int)resp["licenseVersion"];
                        info.LicenseStatus = (string)resp["licenseStatus"];
                        info.ExpirationDate = (string)resp["expirationDate"];
                        info.HasExpirationDate = (bool)resp["hasExpirationDate"];
                        info.MaxUsers = (int)resp["maxUsers"];
                        info.HostedInstall = (bool)resp["hostedInstall"];
                        info.CommunityEdition = (bool)resp["communityEdition"];

                        info.Evaluation = (bool)resp["evaluation"];
                        info.EvaluationExpired = (bool)resp["evaluationExpired"];
                        info.DaysUsed = (short)resp["daysUsed"];
                        info.MaxDays = (short)resp["maxDays"];

                        // Assigned before the version 2 sections are read, so those sections
                        // attach their objects to the instance the caller receives.
                        licenseInfo = info;

                        if (licenseInfo.LicenseVersion == 2)
                        {
                            // Each nested section is optional: when its key is absent the null
                            // check skips it and the matching property is left unset.
                            if (resp["product"] != null)
                            {
                                LicenseProductInfo product = new LicenseProductInfo();

                                product.Name = (string)resp["product"]["name"];
                                product.Edition = (string)resp["product"]["edition"];
                                product.Version = (string)resp["product"]["version"];
                                product.MaxTokens = (int)resp["product"]["maxTokens"];
                                product.MaxUsers = (int)resp["product"]["maxUsers"];
                                product.MultiTenantInstall = (bool)resp["product"]["multiTenantInstall"];

                                licenseInfo.Product = product;

                                if (resp["product"]["componentList"] != null)
                                {
                                    // The component and platform lists are optional even inside
                                    // product; ToObject converts a JSON array into a string array.
                                    licenseInfo.Product.ComponentList = resp["product"]["componentList"].ToObject<string []>();
                                }

                                if (resp["product"]["platformList"] != null)
                                {
                                    licenseInfo.Product.PlatformList = resp["product"]["platformList"].ToObject<string[]>();
                                }
                            }

                            if (resp["company"] != null)
                            {
                                LicenseCompanyInfo company = new LicenseCompanyInfo();

                                company.Name = (string)resp["company"]["name"];
                                company.Contact = (string)resp["company"]["contact"];
                                company.Email = (string)resp["company"]["email"];

                                licenseInfo.Company = company;
                            }

                            if (resp["licensing"] != null)
                            {
                                LicenseLicensingInfo licensing = new LicenseLicensingInfo();

                                licensing.IssueDate = (string)resp["licensing"]["issueDate"];
                                licensing.LicenseKey = (string)resp["licensing"]["licenseKey"];
                                licensing.BypassHostNameValidation = (bool)resp["licensing"]["bypassHostNameValidation"];

                                licenseInfo.Licensing = licensing;
                            }
                        }
                    }
                }
                else
                {
                    // Nothing is parsed on this path, so bResult stays false and licenseInfo stays
                    // null.
                    FormatSendRestRequestFailed(responseMsg, EndPoint);
                }
            }
            catch (Exception ex)
            {
                // Catches network, parse and cast errors alike and keeps only the message text.
                _errorMsg = ex.Message;
                ErrorCode = AuthServerApiRestError;
            }

            return bResult;
        }
    }
}
