/*
 * Turns XML text into nested Items collections and writes them back out. SetItems reads each child
 * of the document root: an element with fewer than two child nodes becomes a name/text pair, and a
 * larger one becomes a sub-collection that the XmlNode overload fills recursively. GetXml1 walks
 * the same structure through AddXml1 to rebuild elements under a new root. Items keeps its entries
 * in insertion order as two-element lists of key and value.
 */
using System;
using System.Collections;
using System.Xml;

public class Xml1
{
	//	XMLをパースしてItemsクラスに格納する
	public static void SetItems( Items items, string strXml )
	{
		if ( ( strXml == null) || ( strXml == string.Empty ) )
		{
			throw new System.Exception( "error: SetItems() : strXml is null" );
		}

		XmlDocument xml = new XmlDocument();
		xml.LoadXml( strXml );
		//	<root>
		XmlElement root = xml.DocumentElement;
		foreach ( XmlNode pRow in root.ChildNodes )
		{
			// An element with exactly one child, even a child element, is stored as its inner text
			// rather than as a group.
			if ( pRow.ChildNodes.Count < 2 )
			{
				items.Add( pRow.Name, pRow.InnerText );
			}
			else
			{
				Items rows = new Items();
				SetItems( rows, pRow );
				// Root-level groups are all stored under the key "_Row_", so GetValue("_Row_")
				// returns only the first of them.
				items.Add( rows );
			}
		}
	}

	//	XmlElement(staff) を再帰的にパースしてItemクラスに格納する
	public static void SetItems( Items items, XmlNode pRow )
	{
		foreach ( XmlNode pCol in pRow.ChildNodes )
		{
			//	<staff><Date>20</Date><ID>xxx</ID><Time>1234567</Time></staff>
			if ( pCol.ChildNodes.Count < 2 )
			{
				items.Add( pCol.Name, pCol.InnerText );
			}
			else
			{
				Items subItems = new Items();
				SetItems( subItems, pCol );	//	再帰呼び出し
				// Below the root, a nested group keeps its element name as its key.
				items.Add( pCol.Name, subItems );
			}
		}
	}

	public static string GetXml1( Items data )
	{
		XmlDocument	doc = new XmlDocument();
		XmlNode xmlDecl = doc.CreateXmlDeclaration("1.0", "UTF-8", string.Empty);
		doc.AppendChild( xmlDecl );
		XmlElement p_ele = doc.CreateElement( "root" );
		AddXml1( doc, p_ele, data);
		doc.AppendChild(p_ele);
		return doc.OuterXml;
	}

	private static void AddXml1( XmlDocument doc, XmlElement p_ele, Items data )
	{
		try
		{
			foreach ( ArrayList item in data.items )
			{
				if ( item[1].GetType() == typeof(Items) )
				{
					Items subItems = item[1] as Items;
					// Empty sub-collections write no element, so they are absent after a write and
					// reparse.
					if ( subItems.Count < 1 ) continue;
					XmlElement ele = doc.CreateElement( item[0].ToString() );
					p_ele.AppendChild( ele );
					AddXml1( doc, ele, subItems );
				}
				else
				{
					XmlElement ele = doc.CreateElement( item[0].ToString() );
					ele.InnerText = item[1].ToString();
					p_ele.AppendChild( ele );
				}
			}
		}
		catch ( Exception e )
		{
			throw (e);
		}
	}

	public class Items
	{
		/// <summary>
		/// Each entry is a two-element list of key then value; keys may repeat.
		/// </summary>
		public ArrayList	items = new ArrayList();

		public int Count { get { return items.Count; } }

		public void Add( string key, string value )
		{
			items.Add( new ArrayList() { key, value } );
		}

		public void Add( string key, Items subItems )
		{
			items.Add( new ArrayList() { key, subItems } );
		}

		public void Add( Items subItems )
		{
			items.Add( new ArrayList() { "_Row_", subItems } );
		}

		public object GetValue( string key )
		{
			foreach ( ArrayList item in items )
			{
				if ( key.Equals( item[0] ) )
				{
					return item[1];
				}
			}
			return null;
		}
		//	なければ Add
		private void SetItem( string key, object value )
		{
			foreach ( ArrayList item in items )
			{
				if ( key.Equals( item[0] ) )
				{
					// An existing entry keeps the raw object, so SetInt1("ID", 5) stores a boxed 5
					// here but the text "5" when appending; GetInt1 reads both alike through
					// ToString.
					item[1] = value;
					return;
				}
			}
			if ( value.GetType() == typeof(Items) )
				Add( key, (Items)value );
			else
				Add( key, value.ToString() );
		}

		public int GetInt1( string key )
		{
			var value = GetValue( key );
			if ( value == null ) return 0;
			// Throws FormatException for text that is not a whole number, such as "abc".
			return int.Parse( value.ToString() );
		}

		public void SetInt1( string key, int value )
		{
			SetItem( key, value );
		}

		public string GetString1( string key )
		{
			var value = GetValue( key );
			if ( value == null ) return string.Empty;
			return value.ToString();
		}

		public void SetString1( string key, string value )
		{
			SetItem( key, value );
		}

		public Items GetItems1( string key )
		{
			var value = GetValue( key );
			if ( value == null ) return null;
			// Throws InvalidCastException when the key holds text rather than a group.
			return (Items) value;
		}

		public void SetItems1( string key, Items value )
		{
			SetItem( key, value );
		}
	}
}
