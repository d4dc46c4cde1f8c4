namespace SevenZip
{
	/// <summary>
	/// ICodeProgress interface
	/// </summary>
	public interface ICodeProgress
	{
		/// <summary>
		/// Called with the input and output byte counts processed so far.
		/// </summary>
		void SetProgress(long inSize, long outSize);
	};
}
