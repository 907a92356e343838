/*
 * An empty class in the SmartLocalization namespace, with no members.
 */
namespace SmartLocalization
{
	public class LanguageManagerUtil
	{
	}
}
