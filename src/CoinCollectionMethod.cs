/// <summary>
/// A two-valued choice, Tap or Block; Tap is the default zero.
/// </summary>
public enum CoinCollectionMethod {
	Tap, 
	Block
}
