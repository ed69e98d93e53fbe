/*
 * Declares a callback type that takes one string and returns nothing.
 */
namespace SeldeVel
{
	public delegate void DelegateShowJobRate(string s);
}
