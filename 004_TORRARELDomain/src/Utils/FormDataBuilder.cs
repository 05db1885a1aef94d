using System.Collections.Generic;
using System.Globalization;
using TORRAREL.Domain.Config;

namespace TORRAREL.Domain.Utils
{
    using Utils = TORRAREL.Shared.Helpers.Utils;

    /// <summary>
    /// Form fields posted beside the attached parts.
    /// </summary>
    public static class FormDataBuilder
    {
        /// <summary>
        /// The program's version, partner and product, and the names of the attached parts.
        /// </summary>
        public static Dictionary<string, string> BuildFeedbackFormData(Dictionary<string, byte[]> feedbackDataList)
        {
            return new Dictionary<string, string>
            {
                { "version", Utils.GetVersionString() },
                { "partnerId", Registry.SDK.PartnerId.ToString(CultureInfo.InvariantCulture) },
                { "productId", Registry.SDK.ProductId.ToString(CultureInfo.InvariantCulture) },
                { "attachments", string.Join(",", feedbackDataList.Keys) }
            };
        }
    }
}
