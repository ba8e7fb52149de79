/*
 * Stores one serializable row of six string columns, filled by the constructor in parameter order.
 * Callers read any column by its name, and the text mesh scripts pass the current language code as
 * that name.
 */
using UnityEngine;
using System;

namespace GoogleFu
{
	[System.SerializableAttribute]
	public class TestiRow
	{
		public string 	_IT;
		public string 	_EN;
		public string 	_DESCRIZIONE;
		public string 	_ITCHAR;
		public string 	_ENCHAR;
		public string 	_MAXCHAR;

		public TestiRow (string __IT, string __EN, string __DESCRIZIONE, string __ITCHAR, string __ENCHAR, string __MAXCHAR)
		{        
			_IT = __IT;
			_EN = __EN;
			_DESCRIZIONE = __DESCRIZIONE;
			_ITCHAR = __ITCHAR;
			_ENCHAR = __ENCHAR;
			_MAXCHAR = __MAXCHAR;

		}

		public string GetStringData( string colID )
		{
			string outstr = string.Empty;
	
			// Upper-casing makes the lookup case-insensitive, so "en" finds _EN; a name that
			// matches no case returns an empty string.
			switch( colID.ToUpper() )
			{
				case "IT": outstr = _IT.ToString(); break;
				case "EN": outstr = _EN.ToString(); break;
				case "DESCRIZIONE": outstr = _DESCRIZIONE.ToString(); break;
				case "ITCHAR": outstr = _ITCHAR.ToString(); break;
				case "ENCHAR": outstr = _ENCHAR.ToString(); break;
				case "MAXCHAR": outstr = _MAXCHAR.ToString(); break;
			}
	
			return outstr;
		}
	}
}
