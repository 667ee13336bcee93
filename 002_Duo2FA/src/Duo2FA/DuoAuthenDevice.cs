using System.Collections.Generic;

using Newtonsoft.Json;

namespace Duo2FA
{
    /// <summary>
    /// Model of one enrolled device as the service's JSON describes it, and the source of the
    /// parameters sent for that device.
    /// </summary>
    public class DuoAuthenDevice
    {
        /// <summary>
        /// A Duo ID for the device.
        /// </summary>
        [JsonProperty(PropertyName = "phone_id")]
        public string DuoPhoneId { get; set; }

        /// <summary>
        /// The device's display number.
        /// </summary>
        [JsonProperty(PropertyName = "number")]
        public string PhoneNumber { get; set; }


        /// <summary>
        /// A description of the device's model.
        /// </summary>
        [JsonProperty(PropertyName = "model")]
        public string Model { get; set; }


        /// <summary>
        /// Fingerprint of the user's smart device.
        /// </summary>
        [JsonProperty(PropertyName = "fingerprint")]
        public string Fingerprint { get; set; }

        /// <summary>
        /// Specifies the device's platform. Nullable.
        /// </summary>
        [JsonProperty(PropertyName = "platform")]
        public string Platform { get; set; }

        /// <summary>
        /// Whether SMS passcodes have been sent
        /// </summary>
        [JsonProperty(PropertyName = "sms_passcodes_sent")]
        public bool? SmsPasscodeSent { get; set; }


        /// <summary>
        /// The device's type.
        /// </summary>
        [JsonProperty(PropertyName = "type")]
        public string PhoneType { get; set; }

        /// <summary>
        /// Nullable so that a missing value stays null and is left out of the parameters.
        /// </summary>
        [JsonProperty(PropertyName = "activated")]
        public bool? Activated { get; set; }



        /// <summary>
        /// Helper function to construct the API call parameters of the device.
        /// </summary>
        /// <param name="dictParams">Dictionary of parameters.</param>
        /// <returns>Dictionary of parameters</returns>
        public Dictionary<string, string> GetApiCallParameters(Dictionary<string, string> dictParams = null)
        {
            // A caller may pass an existing dictionary so that device fields are appended to
            // parameters already gathered; that same instance is filled and returned.
            if (dictParams == null)
            {
                dictParams = new Dictionary<string, string>();
            }

            // Only non-null fields are sent, so a caller can build a partial update.
            // Dictionary.Add throws if the passed-in dictionary already holds any of these keys.
            if (this.DuoPhoneId != null) { dictParams.Add("phone_id", this.DuoPhoneId); }
            if (this.PhoneNumber != null) { dictParams.Add("number", this.PhoneNumber); }
            if (this.Model != null) { dictParams.Add("model", this.Model); }
            if (this.Fingerprint != null) { dictParams.Add("fingerprint", this.Fingerprint); }
            if (this.Platform != null) { dictParams.Add("platform", this.Platform); }
            // bool.ToString gives "True" or "False" with a capital letter, not the lowercase JSON
            // form.
            if (this.SmsPasscodeSent != null) { dictParams.Add("sms_passcodes_sent", this.SmsPasscodeSent.Value.ToString()); }
            if (this.PhoneType != null) { dictParams.Add("type", this.PhoneType); }
            if (this.Activated != null) { dictParams.Add("activated", this.Activated.Value.ToString()); }


            return dictParams;
        }
    }
}
