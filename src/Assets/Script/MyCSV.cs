/*
 * Parses CSV text into a rectangular string grid. Each line is split into fields with a regular
 * expression that handles quoted fields and doubled quotes. The grid width is the longest row's
 * field count, so shorter rows leave null cells.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Text.RegularExpressions;


namespace MyLib
{
	public class MyCSV : MonoBehaviour {

		public static string[,] CSVLoad(ref TextAsset csvtext){
			return SplitCsvGrid(csvtext.text);
		}
		public static string[,] SplitCsvGrid(string csvText)
		{
			// \r is removed and a trailing \n trimmed, so a final newline adds no empty row.
			var lines = csvText.Replace("\r", "").TrimEnd("\n"[0]).Split("\n"[0]);
			
			// 最大幅を返す
			var width = 0;
			for( int line = 0; line < lines.Length; line++ ) {
				var row = SplitCsvLine( lines[line] );
				
				width = Mathf.Max( width, row.Length );
			}
			
			// Grid分のメモリを確保
			var outputGrid = new string[ lines.Length, width ];
			for ( int y = 0; y < lines.Length; y++ ) {
				var row = SplitCsvLine( lines[y] );
				for ( int x = 0; x < row.Length; x++ ) {
					outputGrid[y,x] = row[x];
					
					// ダブルクォーテーションを消す
					outputGrid[y,x] = outputGrid[y,x].Replace("\"\"","\"");
				}
			}
			return outputGrid;
		}
		
		public static string[] SplitCsvLine(string line)
		{
			// With ExplicitCapture only the named group captures, so it becomes group 1. For
			// example, the line a,,"b,c" gives a, an empty field, and b,c.
			return (from System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(line,
			                                                                                                     @"(((?<x>(?=[,\r\n]+))|""(?<x>([^""]|"""")+)""|(?<x>[^,\r\n]+)),?)",
			                                                                                                     System.Text.RegularExpressions.RegexOptions.ExplicitCapture)
			        select m.Groups[1].Value).ToArray();
		}
	}




}
