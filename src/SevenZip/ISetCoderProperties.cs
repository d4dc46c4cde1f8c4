/*
 * Lets a coder take properties as paired arrays of IDs and values.
 */
namespace SevenZip
{
	public interface ISetCoderProperties
	{
		void SetCoderProperties(CoderPropID [] propIDs, object[] properties);
	};
}
