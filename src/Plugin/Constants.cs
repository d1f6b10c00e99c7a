/*
 * Shared string constants: a product article number, and keys for a dictionary entry, the current
 * screen and the brand. It also holds prefixes for basket category and product fingerprint keys.
 */
namespace Plugin
{
	public static class Constants
	{
		public const string CommentProductArtickle = "13579024680135790123";
		public const string SailPlayToIikoOrderItemDictionaryKey = "SailPlayToIikoOrderItemDictionary";
		public const string IikoCurrentScreenKey = "current-iiko-screen";
		public const string BrandKey = "brand-key";
		public const string SailPlayBasketCategoryFingerprintKeyPrefix = "sp-bs-cat-sig:";
		public const string SailPlayBasketProductFingerprintKeyPrefix = "sp-bs-prd-sig:";
	}
}
