/*
 * Flat product record for display and transfer. Each column carries a Norwegian DisplayName that
 * grids and property views show as its header. Two read-only properties compute the margin percent
 * and the price factor from SalesPrice, VatPercent and Cost, and return them as formatted text.
 */
using System;
using System.ComponentModel;

namespace DTOLibrary
{
    [Serializable]
    public class SimpleProduct
    {
        public SimpleProduct()
        { }

        /// <summary>
        /// Sets only ID; every other property keeps its default.
        /// </summary>
        public SimpleProduct(int id)
        {
            ID = id;
        }

        public int ID { get; set; }
        public int DetailID { get; set; }
        [DisplayName("Artikkelnr")]
        public string ProductNo { get; set; }
        [DisplayName("Artikkelnavn")]
        public string Name { get; set; }
        [DisplayName("Latinsk navn")]
        public string Name2 { get; set; }

        [DisplayName("Utpris")]
        public decimal SalesPrice { get; set; }
        [DisplayName("Veil. pris")]
        public decimal IndicativePrice { get; set; }
        [DisplayName("Antall på lager")]
        public decimal InStock { get; set; }
        [DisplayName("Reserverte")]
        public decimal Reserved { get; set; }
        [DisplayName("Leverandørs varenr")]
        public string SupplierProductNo { get; set; }
        [DisplayName("Leverandør")]
        public string SupplierName { get; set; }
        [DisplayName("LeverandørNo")]
        public int? SupplierNo { get; set; }
        [DisplayName("HovedgruppeNo")]
        public int? MaingroupNo { get; set; }
        [DisplayName("Hovedgruppe")]
        public string Maingroup { get; set; }
        [DisplayName("UndergruppeNo")]
        public int? SubgroupNo { get; set; }
        [DisplayName("Undergruppe")]
        public string Subgroup { get; set; }
        [DisplayName("Selvkost")]
        public decimal? Cost { get; set; }
        [DisplayName("Innpris")]
        public decimal? InPrice { get; set; }
        [DisplayName("Min. på lager")]
        public int? MinStock { get; set; }
        [DisplayName("Maks på lager")]
        public int? MaxStock { get; set; }
        [DisplayName("LagerNo")]
        public int? StorageNo { get; set; }
        [DisplayName("Lager")]
        public string StorageName { get; set; }
        [DisplayName("Lagerlokasjon")]
        public string StorageLocation { get; set; }
        [DisplayName("Lokasjonsnr")]
        public int? Location { get; set; }
        [DisplayName("Slettet")]
        public string Deleted { get; set; }
        [DisplayName("Mva %")]
        public decimal? VatPercent { get; set; }
        [DisplayName("Inaktiv")]
        public string Inactive { get; set; }
        [DisplayName("Utgått")]
        public string Expired { get; set; }
        [DisplayName("Beskrivelse")]
        public string Description { get; set; }

        [DisplayName("DB%")]
        public string MarginPercent
        {
            get
            {
                // A missing VatPercent counts as 0, so factor becomes 1 and the VAT share below is
                // 0.
                decimal vatPercent = VatPercent == null ? 0 : VatPercent.Value / 100;
                decimal factor = vatPercent + 1;
                // salesPriceNoVat takes the VAT part of SalesPrice, and profit takes the rest. For
                // example, SalesPrice 125 at 25 % gives 125 - 125 / 1.25 = 25 and profit 100. The
                // zero check only matters when VatPercent is -100.
                decimal salesPriceNoVat = factor == 0 ? 0 : SalesPrice - SalesPrice / factor;
                decimal profit = SalesPrice - salesPriceNoVat;
                // Without a Cost the margin is 0; otherwise it is the amount above cost, so Cost
                // 60 gives 100 - 60 = 40.
                decimal profitPerUnit = Cost == null ? 0 : (profit - Cost.Value);
                // Gives the margin as a share of the VAT-free price: 40 / 100 * 100 = 40, rounded
                // to one decimal with banker's rounding. A zero price gives 0 instead of dividing
                // by zero.
                decimal db100 = profit == 0 ? 0 : (profitPerUnit / profit) * 100;
                var percent = Math.Round(db100, 1);

                // The number text follows the current culture, so the decimal separator can differ
                // between devices.
                return percent.ToString() + " %";
            }
        }

        [DisplayName("Faktor")]
        public string MarginFactor
        {
            get
            {
                var cost = Cost == null ? 0 : Cost.Value;
                // Divides sales price by cost and rounds to two decimals, so 125 / 60 = 2.0833
                // gives 2.08; a missing or zero cost gives 0.
                var factor = Math.Round(cost == 0 ? 0 : (SalesPrice / cost), 2);

                return factor.ToString();
            }
        }

        [DisplayName("Ikke rabatt")]
        public string IsNoDiscountProduct { get; set; }

        [DisplayName("Sist synkronisert")]
        public string LastSyncronized { get; set; }

    }
}
