namespace Daltalia.UI
{
	public partial class TreeNodeBaseImpl
	{
		/// <summary>
		/// Our size changed: the parent node lays its children out again.
		/// </summary>
		protected void ContentSizeChanged()
		{
			var parentNode = Parent as TreeNodeInternalMechanicHandling;
			if (parentNode != null)
			{
				parentNode.SetDirty();
			}
		}
	}
}
