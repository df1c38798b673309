/*
 * Builds a native metadata parser from a metadata string and exposes its current title, artist,
 * album and thumbnail URI, plus a lookup from a URL to a MIME type. The parser is created once in
 * the constructor and deleted only in Dispose(true). Each accessor checks for a missing parser:
 * the properties then return an empty string and the lookup returns null.
 */
using System;
using System.Runtime.InteropServices;

namespace PVNMCUtilManagedLibrary
{
	public unsafe class PVMetadataParserM : IDisposable
	{
		#region types and constants
		#endregion

		#region constructors/destructors
		/// <summary>
		/// Being private, it prevents creating a parser wrapper without metadata.
		/// </summary>
		private PVMetadataParserM()
		{
		}
		
		public PVMetadataParserM(String strMetadata)
		{
			// Null or empty metadata skips native construction and leaves m_pMetadataParser null,
			// so every property returns "".
			if(!String.IsNullOrEmpty(strMetadata))
            {
                IntPtr p_szMetadata = Marshal.StringToHGlobalAnsi(strMetadata);
                unsafe
                {
				    sbyte* p_metadataData = (sbyte*)p_szMetadata.ToPointer();
				    // The storage is allocated first and then constructed. If construction throws,
				    // the constructed flag is still false and the finally block deletes the
				    // allocation.
				    PVMetadataParser* pNewParser = (PVMetadataParser*)Module1.@new((uint)sizeof(PVMetadataParser));
				    bool constructed = false;
				    try
				    {
					    if (pNewParser != null)
						    m_pMetadataParser = Module1.ConstructMetadataParser(pNewParser, p_metadataData);
					    else
						    m_pMetadataParser = null;
					    constructed = true;
				    }
				    finally
				    {
					    if (!constructed)
						    Module1.@delete(pNewParser);
				    }
				    // The ANSI copy is freed as soon as construction ends, so the parser must not
				    // keep the pointer it was given.
				    Marshal.FreeHGlobal(p_szMetadata);
                }
			}
		}
		#endregion

		#region interface Properties
		public String CurrentTitle
		{
			get 
			{
				// Returns "" rather than null when no parser exists, so callers can display the
				// value directly.
				String res = "";
				unsafe
				{
					PVMetadataParser* pMetadataParser = m_pMetadataParser;
					if(pMetadataParser != null)
					    res = new String(Module1.get_currentTitle(pMetadataParser));
                }

				return res;
			}
		}

		public String CurrentArtist
		{
			get 
			{
				String res = "";	
				unsafe
				{
					PVMetadataParser* pMetadataParser = m_pMetadataParser;
					if(pMetadataParser != null)
					    res = new String(Module1.get_currentArtist(pMetadataParser));
                }

				return res;
			}
		}

		public String CurrentAlbum
		{
			get 
			{
				String res = "";
				unsafe
				{
					PVMetadataParser* pMetadataParser = m_pMetadataParser;
					if(pMetadataParser != null)
					    res = new String(Module1.get_currentAlbum(pMetadataParser));
				}
				return res;
			}
		}

		public String CurrentThumbnailURI
		{
			get 
			{
				String res = "";
				unsafe
				{
					PVMetadataParser* pMetadataParser = m_pMetadataParser;
					if(pMetadataParser != null)
					    res = new String(Module1.get_currentThumbnailURI(pMetadataParser));
                }
				return res;
			}
		}
		#endregion

		#region method overrides
		#endregion

		#region interface methods
		public String GetMimeTypeForURL(String strURL)
		{

            // Returns null when there is no parser, when the URL is null or empty, or when the
            // native lookup returns null. Otherwise the native string is copied into a managed
            // one.
            if(m_pMetadataParser != null && !String.IsNullOrEmpty(strURL))
			{
				unsafe
				{
					IntPtr p_szStrURL = Marshal.StringToHGlobalAnsi(strURL);
					sbyte* p_StrURLData = (sbyte*)p_szStrURL.ToPointer();
					sbyte* p_mimeType = Module1.getMimetypeForURL(m_pMetadataParser, p_StrURLData);
					String result = null;
					if (p_mimeType != null)
						result = new string(p_mimeType);
					Marshal.FreeHGlobal(p_szStrURL);
					return result;
                }
			}
			return null;
		}
			
		#endregion

		#region private/protected methods
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
            // Only the disposing path deletes the native parser, and no finalizer calls this
            // method, so the parser is freed only through Dispose.
            if (disposing)
            {
                unsafe
                {
                    PVMetadataParser* p = m_pMetadataParser;
                    if (p != null)
                    { 
                        Module1.DeleteMetadataParser(p);
                        // Nulling the pointer makes a repeated Dispose skip the delete, and later
                        // accessors return their fallback values.
                        m_pMetadataParser = null;
                    }
                }
			}
		}
		#endregion

		#region interface delegates
		#endregion

		#region event delegates
		#endregion

		#region signals
		#endregion

		#region variables
		#endregion

		#region private/protected members

		private unsafe PVMetadataParser* m_pMetadataParser;
		#endregion

		#region IDisposable Implement
		public void Dispose() 
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion
	}

}
