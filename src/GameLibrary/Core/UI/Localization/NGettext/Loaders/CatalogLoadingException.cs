/*
 * An Exception subclass with the three usual constructors, each passing its arguments straight to
 * the base Exception.
 */
using System;

namespace GameLibrary.Core.UI.Localization.NGettext.Loaders
{
	public class CatalogLoadingException : Exception
	{
		public CatalogLoadingException() : base()
		{
		}

		public CatalogLoadingException(string message) : base(message)
		{
		}

		public CatalogLoadingException(string message, Exception innerException) : base(message, innerException)
		{
		}
	} // class CatalogLoadingException
} // namespace GameLibrary.Core.UI.Localization.NGettext.Loaders
