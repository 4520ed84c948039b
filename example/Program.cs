//	dotnet run --project example -- FILE KEY [VALUE]
//	Prints KEY's value from FILE, sets it to VALUE when given, then prints the XML.
using System;
using System.IO;

class Program
{
	static void Main( string[] args )
	{
		Xml1.Items items = new Xml1.Items();
		Xml1.SetItems( items, File.ReadAllText( args[0] ) );
		Console.WriteLine( items.GetString1( args[1] ) );
		if ( args.Length > 2 ) items.SetString1( args[1], args[2] );
		Console.WriteLine( Xml1.GetXml1( items ) );
	}
}
