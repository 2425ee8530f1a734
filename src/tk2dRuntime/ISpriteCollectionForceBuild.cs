using UnityEngine;

namespace tk2dRuntime
{
	/// <summary>
	/// Implement this interface (via a partial class) if you want your class
	/// to force build particular sprite collections.
	/// </summary>
	public interface ISpriteCollectionForceBuild
	{
		/// <summary>
		/// Return true if this sprite collection is used.
		/// </summary>
		bool UsesSpriteCollection(tk2dSpriteCollectionData spriteCollection);

		/// <summary>
		/// Called by the sprite system when it builds the path
		/// </summary>
		void ForceBuild();
	}
}
