/*
 * Bundles a PartnerId with the brand details and design settings objects.
 */
namespace TORRAREL.Domain.Models
{
    public class AssociateInfo
    {
        public int PartnerId { get; set; }
        public BrandInfo BrandInfo { get; set; }
        public Design Design { get; set; }
    }
}
