/*
 * Checks the Xml1 reader and writer from outside: XML text or a node is read into an Items list,
 * the getters and setters run against it, and written XML is compared with a fixed string and with
 * a second parse-and-write pass. Parse builds a fresh Items from text, and Entry reads the raw
 * list, taking each entry as an ArrayList of name then value.
 */
using System;
using System.Collections;
using System.Xml;
using Xunit;

public class Xml1Tests
{
	static Xml1.Items Parse( string xml )
	{
		Xml1.Items items = new Xml1.Items();
		Xml1.SetItems( items, xml );
		return items;
	}

	/// <summary>
	/// Reading the raw list shows entry order and duplicate names, which the name-based getters
	/// hide.
	/// </summary>
	static object Entry( Xml1.Items items, int index, int part )
	{
		return ( (ArrayList)items.items[index] )[part];
	}

	[Fact]
	public void SetItemsFromTextStoresPairsAndGroups()
	{
		Xml1.Items items = Parse( "<root><Name>Taro</Name><One><A>x</A></One>"
			+ "<staff><ID>1</ID><Sub><B>2</B><C>3</C></Sub></staff><staff><ID>2</ID><Time>5</Time></staff></root>" );
		// Four entries: Name, One, and one "_Row_" entry for each staff element.
		Assert.Equal( 4, items.Count );
		Assert.Equal( "Taro", items.GetString1( "Name" ) );
		//	one child, even an element, is stored as text
		Assert.Equal( "x", items.GetValue( "One" ) );
		//	root-level groups each go under "_Row_"
		Assert.Equal( "_Row_", Entry( items, 2, 0 ) );
		Assert.Equal( "_Row_", Entry( items, 3, 0 ) );
		// Index 3 is the second staff element, so its ID is 2.
		Assert.Equal( "2", ( (Xml1.Items)Entry( items, 3, 1 ) ).GetString1( "ID" ) );
		//	a nested group keeps its element name
		Assert.Equal( "3", items.GetItems1( "_Row_" ).GetItems1( "Sub" ).GetString1( "C" ) );
	}

	[Theory]
	[InlineData( null )]
	[InlineData( "" )]
	public void SetItemsFromNullOrEmptyTextThrows( string xml )
	{
		Exception e = Assert.Throws<Exception>( () => Parse( xml ) );
		// Null and empty text give the same message.
		Assert.Equal( "error: SetItems() : strXml is null", e.Message );
	}

	[Fact]
	public void SetItemsFromNodeReadsItsChildren()
	{
		XmlDocument doc = new XmlDocument();
		doc.LoadXml( "<root><staff><Date>20</Date><ID>A01</ID></staff></root>" );
		Xml1.Items items = new Xml1.Items();
		// Starting at the staff element yields its children as plain pairs, with no "_Row_"
		// wrapper.
		Xml1.SetItems( items, doc.DocumentElement.FirstChild );
		Assert.Equal( 2, items.Count );
		Assert.Equal( "20", items.GetString1( "Date" ) );
		Assert.Equal( "A01", items.GetString1( "ID" ) );
	}

	[Fact]
	public void GetXml1WritesItemsBuiltByHandInOrder()
	{
		Xml1.Items staff = new Xml1.Items();
		staff.Add( "ID", "A01" );
		staff.Add( "Time", "5" );
		Xml1.Items items = new Xml1.Items();
		items.Add( "Name", "Taro" );
		// The empty group counts as an entry but writes nothing, as the expected XML shows.
		items.Add( "Empty", new Xml1.Items() );
		// Add with only an Items files it under "_Row_".
		items.Add( staff );
		Assert.Equal( 3, items.Count );

		string xml = Xml1.GetXml1( items );
		Assert.Equal( "<?xml version=\"1.0\" encoding=\"UTF-8\"?><root><Name>Taro</Name>"
			+ "<_Row_><ID>A01</ID><Time>5</Time></_Row_></root>", xml );
		// Parsing the output and writing it again must give the same text.
		Assert.Equal( xml, Xml1.GetXml1( Parse( xml ) ) );
	}

	[Fact]
	public void GettersReadValuesAndDefaults()
	{
		Xml1.Items items = Parse( "<root><Name>Taro</Name><ID>42</ID><staff><ID>1</ID><Time>5</Time></staff></root>" );
		Assert.Equal( "Taro", items.GetString1( "Name" ) );
		Assert.Equal( 42, items.GetInt1( "ID" ) );
		Assert.Equal( "5", items.GetItems1( "_Row_" ).GetString1( "Time" ) );

		// A missing name gives null, an empty string, 0 or null, depending on the getter.
		Assert.Null( items.GetValue( "None" ) );
		Assert.Equal( string.Empty, items.GetString1( "None" ) );
		Assert.Equal( 0, items.GetInt1( "None" ) );
		Assert.Null( items.GetItems1( "None" ) );

		// Values of the wrong kind throw instead of giving the default.
		Assert.Throws<FormatException>( () => items.GetInt1( "Name" ) );
		Assert.Throws<InvalidCastException>( () => items.GetItems1( "Name" ) );
	}

	[Fact]
	public void SettersReplaceFirstEntryElseAppend()
	{
		Xml1.Items items = new Xml1.Items();
		items.Add( "ID", "1" );
		items.Add( "ID", "2" );
		items.Add( "Sub", new Xml1.Items() );
		Xml1.Items group = new Xml1.Items();

		// Only the first "ID" is replaced, so the count stays 3 and the second ID keeps "2".
		items.SetInt1( "ID", 5 );
		items.SetItems1( "Sub", group );
		Assert.Equal( 3, items.Count );
		Assert.Equal( 5, items.GetInt1( "ID" ) );
		Assert.Equal( "2", Entry( items, 1, 1 ) );
		// Assert.Same shows the group is stored by reference.
		Assert.Same( group, items.GetItems1( "Sub" ) );

		// Names not yet present are appended, at indices 3 and 4.
		items.SetString1( "Name", "Taro" );
		items.SetItems1( "New", group );
		Assert.Equal( 5, items.Count );
		Assert.Equal( "Name", Entry( items, 3, 0 ) );
		Assert.Equal( "Taro", items.GetString1( "Name" ) );
		Assert.Same( group, Entry( items, 4, 1 ) );
	}
}
