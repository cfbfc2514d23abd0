/*
 * Holds one campaign line and keeps its date range both as text and as DateTime. Each DateTime
 * property parses its text field on first read and caches the result. Each setter updates the
 * cache and the text together, writing the text in the format yyyy.MM.dd HH:mm.
 */
using System;

namespace DTOLibrary.Campaign
{
    public class CampaignDTO
    {
        public int ID { get; set; }
        public int CampaignID { get; set; }
        public int LineID { get; set; }
        public int? ProductDetailID { get; set; }
        public string CampaignName { get; set; }
        public string CampaignDescription { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public bool? Active { get; set; }
        public bool CustomerClub { get; set; }

        /// <summary>
        /// Cache for FromDateTime, null until the first read or write. Once it is filled, the
        /// getter returns it without reading FromDate again, so assigning FromDate directly does
        /// not change FromDateTime.
        /// </summary>
        private DateTime? fromDateTime;
        public DateTime FromDateTime
        {
            get
            {
                if (fromDateTime == null)
                {
                    fromDateTime = ParseDateTime(FromDate);
                }

                return fromDateTime.Value;
            }
            set
            {
                fromDateTime = value;
                FromDate = value.ToString("yyyy.MM.dd HH:mm");
            }
        }

        private DateTime? toDateTime;
        public DateTime ToDateTime
        {
            get
            {
                if (toDateTime == null)
                {
                    toDateTime = ParseDateTime(ToDate);
                }

                return toDateTime.Value;
            }
            set
            {
                toDateTime = value;
                ToDate = value.ToString("yyyy.MM.dd HH:mm");
            }
        }

        /// <summary>
        /// Null or empty text gives DateTime.MinValue. Any other text goes to DateTime.Parse with
        /// the current culture, which throws FormatException if it cannot read the text.
        /// </summary>
        private DateTime ParseDateTime(string dateTimeString)
        {
            if (!string.IsNullOrEmpty(dateTimeString))
            {
                return DateTime.Parse(dateTimeString);
            }

            return DateTime.MinValue;
        }
    }
}
