using System;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.XPath;
using System.Collections;
using System.Security;
using System.Text;

namespace Tools
{
	/// <summary>
	/// Turns a marshalable struct into its raw byte layout, so the struct's declared layout decides
	/// the bytes sent.
	/// </summary>
	public class DataConverter
	{
		public static byte[] PacketToData( object SourceStruct )
		{
			// The size is the unmanaged size, which can differ from the managed one through
			// padding and marshal attributes.
			int Size = Marshal.SizeOf( SourceStruct ) ;
			IntPtr P = Marshal.AllocHGlobal( Size ) ;

			byte[] Buff = new byte[Size];

			// false because the block is freshly allocated and holds no earlier structure to
			// destroy.
			Marshal.StructureToPtr(SourceStruct, P, false);
			Marshal.Copy(P, Buff, 0, Size);
			Marshal.FreeHGlobal(P) ;
			return Buff;
		}

		/// <summary>
		/// Builds a marshalable struct from the start of the raw bytes, the reverse of PacketToData.
		/// </summary>
		public static T DataToPacket<T>( byte[] data )
		{
			GCHandle Handle = GCHandle.Alloc( data, GCHandleType.Pinned );
			try
			{
				return (T)Marshal.PtrToStructure( Handle.AddrOfPinnedObject(), typeof(T) );
			}
			finally
			{
				Handle.Free();
			}
		}
	}

	/// <summary>
	/// takes care of the BtnIds (from the start index up to 240)
	/// </summary>
	public class ButtonIds
	{
		/// <summary>
		/// Each slot holds true when its id is in use and false when freed, so slot i stands for id
		/// offset + i.
		/// </summary>
		ArrayList	items = new ArrayList();

		byte		offset;
		/// <summary>
		/// Ids above this make Add throw; the slot is still marked used before the check, so the
		/// list grows anyway.
		/// </summary>
		byte		max = 240;

		public ButtonIds( byte startIndex )
		{
			offset = startIndex;
		}

		/// <summary>
		/// clears all buttons
		/// </summary>
		public void Clear()
		{
			items.Clear();
		}

		/// <summary>
		/// adds new button to list and increases the count of used buttons
		/// </summary>
		public byte Add()
		{
			// found deleted item
			Int32 index = items.IndexOf( false );
			// Freed slots are reused first, so ids stay as low as possible; e.g. with offset 10
			// and slot 2 freed, the next Add returns 12.
			if( index == -1 )
				index = items.Add( true );
			else
				items[index] = true;

			// With offset 10 the last valid id is 240, reached at slot 230; slot 231 throws.
			if( index + offset > max )
				throw new Exception( "BtnIds: index out of range (240 max)" );

			return (byte)( index + offset );
		}

		/// <summary>
		/// sets the item (by the index) to 'deleted' 
		/// </summary>
		public void RemoveAt( int index )
		{
			// Takes the id as returned by Add, not a slot index; an id below offset or never
			// handed out throws from the ArrayList.
			items[index - offset] = false;
		}
	}

	/// <summary>
	/// small class for reading and writing xml-data
	/// </summary>
	public class XmlConfig
	{
		XmlDocument xml;
		string fileName;
		string rootNode = "settings";

		XPathNodeIterator readIterator;

		public XmlConfig( string path )
		{
			// Only the last dot-separated part, the extension, is replaced, e.g. "cfg.exe" becomes
			// "cfg.cfg".
			string[] subs = path.Split( '.' );
			string ending = subs[subs.Length-1];

			fileName = path.Remove( path.Length - ending.Length ) + "cfg";
		}

		public void Write( string section, string value )
		{
			try
			{
				// Writing before any Load or after a failed Load starts an empty document with
				// just the root element.
				if( xml == null )
				{
					xml = new XmlDocument();
		
					XmlNode node = xml.CreateElement( rootNode );				
					xml.AppendChild( node );
				}

				// The section name is used as an XPath step, so it must be a valid element name
				// without path characters.
				XmlNode element = xml.SelectSingleNode( "/" + rootNode + "/" + section );

				if( element == null ) 
				{
					element = xml.CreateElement( section );

					XmlNode parent = xml.SelectSingleNode( "/" + rootNode );				
					parent.AppendChild( element );
				}

				// Any failure in here, such as an invalid section name, is swallowed and nothing
				// is stored.
				element.InnerText = value;
			}
			catch {}
		}

		public int ReadInt( string section, int defVal )
		{
			string tmp = Read( section );

			// An empty or missing value, a missing document and a read error all give the default.
			if( tmp.Length <= 0 )
				return defVal;

			try
			{
				int val = Convert.ToInt32( tmp );

				return val;
			}
			catch
			{
				return defVal;
			}
		}

		public string ReadString( string section, string defVal )
		{
			string tmp = Read( section );

			if( tmp.Length <= 0 )
				return defVal;

			return tmp;
		}

		private string Read( string section )
		{
			if( xml == null )
				return string.Empty;

			try
			{
				XmlNode node = xml.SelectSingleNode( "/" + rootNode + "/" + section );
				if( node == null )
					return string.Empty;

				if( node.FirstChild == null )
					return string.Empty;

				// Only the first child's value is returned; an element holding child elements
				// has none, and reads as empty.
				return node.FirstChild.Value ?? string.Empty;
			}
			catch
			{
				return string.Empty;
			}
		}

		public void Load()
		{
			XmlTextReader reader = new XmlTextReader( fileName );
			// No resolver, so external entities and DTDs referenced by the file are not fetched.
			reader.XmlResolver = null;

			try
			{
				if( xml == null )
					xml = new XmlDocument();

				xml.Load( reader );
			}
			catch( Exception ex )
			{
				// A missing or broken file leaves the object as if never loaded, so reads return
				// defaults.
				xml = null;
				Console.WriteLine( ex.Message );
			}
			finally
			{
				reader.Close();
			}
		}

		/// <summary>
		/// saves the settings to a xml-file
		/// </summary>
		public void Save()
		{
			// Nothing loaded or written: the file is left as it is rather than emptied.
			if( xml == null )
				return;

			XmlTextWriter xw = new XmlTextWriter( fileName, Encoding.UTF8 );
			xw.Formatting = Formatting.Indented;

			try
			{
				xml.Save( xw );
			}
			catch {}
			finally
			{
				xw.Close();
			}
		}

		public void WriteMultiple( string section, string id, SortedList sl )
		{
			if( sl == null )
				return;

			try
			{
				if( xml == null )
				{
					xml = new XmlDocument();

					XmlNode node = xml.CreateElement( rootNode );				
					xml.AppendChild( node );
				}

				XmlNode oldNode;

				XmlElement root = xml.DocumentElement; 
				// The id is spliced into the XPath in double quotes, which a file name, and so a
				// program's id, cannot hold.
				oldNode = root.SelectSingleNode( "descendant::" + section + "[@id=\"" + id + "\"]" );

				// recreate it
				XmlElement newNode = xml.CreateElement( section );
				newNode.InnerXml = string.Empty;

				newNode.SetAttribute( "id", id );

				foreach( DictionaryEntry item in sl )
					newNode.InnerXml += "<" + item.Key + ">" + SecurityElement.Escape( Convert.ToString( item.Value ) ) + "</" + item.Key + ">";

				// Keeps one element per section and id; an existing one is replaced in place,
				// keeping its position.
				if( oldNode == null )
					root.AppendChild( newNode );
				else
					root.ReplaceChild( newNode, oldNode );
			}
			catch( Exception ex )
			{
				Console.WriteLine( ex.Message );
			}
		}

		public ArrayList ReadMultiple( string section, ArrayList keys )
		{
			if( xml == null )
				return null;

			ArrayList arr = new ArrayList();

			try
			{
				XPathNavigator nav = xml.CreateNavigator();
				XPathNodeIterator it = nav.Select( rootNode + "/" + section );

				while( it.MoveNext() )
				{
					SortedList tmp = new SortedList();

					foreach( string key in keys )
					{
						XPathNodeIterator subIt = it.Current.Select( key );
						// Keys missing from an element are left out of that entry rather than set
						// to empty.
						if( subIt.MoveNext() )
							tmp.Add( key, subIt.Current.Value );
					}

					arr.Add( tmp );
				}
			}
			catch( Exception ex )
			{
				Console.WriteLine( ex.Message );
			}

			return arr;
		}

		public SortedList ReadMultiple( string section, ref string id )
		{
			if( xml == null )
				return null;

			try
			{
				// The iterator is kept between calls, so repeated calls walk the matching elements
				// one by one; the section argument counts only on the first call.
				if( readIterator == null )
				{
					XPathNavigator nav = xml.CreateNavigator();
					readIterator = nav.Select( rootNode + "/" + section );
				}

				if( readIterator.MoveNext() )
				{
					id = readIterator.Current.GetAttribute( "id", string.Empty );

					SortedList sl = new SortedList();

					XPathNodeIterator subIt = readIterator.Current.SelectChildren( XPathNodeType.All );
					while( subIt.MoveNext() )
						sl.Add( subIt.Current.LocalName, subIt.Current.Value );

					return sl;
				}
				else
					readIterator = null;
			}
			catch( Exception ex )
			{
				Console.WriteLine( ex.Message );
			}

			return null;
		}
	}
}
