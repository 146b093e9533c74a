using UnityEngine;
using System.IO;

using System;
using System.Text;

/// <summary>
/// Parent class for QuickCSV loading classes.
/// </summary>
public class QuickCSV
{
    /// <summary>
    /// Jagged array: each row keeps its own column count.
    /// </summary>
    protected string[][] _data;
    protected int _numRows;
    protected string _lastError;
    protected TextAsset _assetRef;
    
    
    // Let's make it a little easier to use.
    public static char defaultDelimiter = ',';
    
    public int numRows
    {
        get { return _numRows; }
    }
    
    /// <summary>
    /// Returns the internal array itself, so edits through it change what Get and SaveAsFile see.
    /// </summary>
    public string[][] data
    {
        get { return _data; }
    }
    
    public string lastError
    {
        get { return _lastError; }
    }
    
    /// <summary>
    /// Gets the data in the given cell.
    /// </summary>
    /// <param name="row">0-based row number.</param>
    /// <param name="col">0-based column number.</param>
    /// <returns>String contents of a cell.</returns>
    public string Get(int row, int col)
    {
        if (_data == null)
        {
            ReportError("Get called on uninitialized data.");
            return null;
        }
        
        // The column bound is checked per row because rows may differ in length.
        if (row >=_numRows || col >= _data[row].Length)
        {
            ReportError("Requested cell out of bounds");
            return null;
        }
        
        return _data[row][col];
    }
    
    /// <summary>
    /// Load from given filename in Resources using the default delimiter.
    /// </summary>
    /// <param name="filename">Filename of CSV to load in the Resource directory.</param>
    /// <returns>True if the load was successful, false otherwise.</returns>
    public bool LoadFromResources( string filename )
    {
        return LoadFromResourcesWithDelimiter( filename, defaultDelimiter );
    }
    
    /// <summary>
    /// Load from given filename in Resources using the supplied delimiter.
    /// </summary>
    /// <param name="filename">Filename of CSV to load in the Resource directory.</param>
    /// <param name="delimiter">Delimiter to split columns by.</param>
    /// <returns>True if the load was successful, false otherwise.</returns>
    public bool LoadFromResourcesWithDelimiter( string filename, char delimiter )
    {
        // The filename is a Resources path without extension. The asset is kept so UnloadData can
        // release it.
        _assetRef = (TextAsset)Resources.Load( filename, typeof(TextAsset) );
        if( _assetRef == null )
        {
            ReportError( "Resource file " + filename + " could not be loaded!" );
            return false;
        }
        return LoadFromStringWithDelimiter( _assetRef.text, delimiter );
    }
    
    /// <summary>
    /// Load from given CSV format string using the default delimiter.
    /// </summary>
    /// <param name="fromString">String contents of a CSV file in memory.</param>
    /// <returns>True if the load was successful, false otherwise.</returns>
    public bool LoadFromString( string fromString )
    {
        return LoadFromStringWithDelimiter( fromString, defaultDelimiter );
    }
    
    /// <summary>
    /// Load from given CSV format string using the supplied delimiter.
    /// </summary>
    /// <param name="fromString">String contents of a CSV file in memory.</param>
    /// <param name="delimiter">Delimiter to split columns by.</param>
    /// <returns>True if the load was successful, false otherwise.</returns>
    public bool LoadFromStringWithDelimiter( string fromString, char delimiter )
    {
        if( fromString == null )
        {
            ReportError("Null string passed to constructor.");
            return false;
        }
        
        // Deliniate by line feeds
        string[] lines = fromString.Split( '\n' );
        
        // Lines are split on '\n' only. CRLF input leaves '\r' on the last cell of each line. A
        // trailing newline adds a final row holding one empty cell, e.g. "a,b\n" gives 2 rows.
        // There is no quoting, so every delimiter splits.
        _numRows = lines.Length;
        if( _numRows == 0 )
        {
            ReportError( "No CSV Data. Empty data passed to constructor." );
            return false;
        }
        
        _data = new string[_numRows][];
        
        // For each line, split the lines
        for( int i = 0, iC = _numRows; i < iC; i++ )
        {
            string[] cells = lines[i].Split( delimiter );
            
            // Cache the split strings into a jagged array
            _data[i] = new string[cells.Length];
            for( int j = 0, jC = cells.Length; j < jC; ++j )
            {
                _data[i][j] = cells[j];
            }
        }
        
        return true;
    }
    
    /// <summary>
    /// Save the in-memory cache back out to a file.
    /// </summary>
    /// <param name="path">Filename to write back to.</param>
    public void SaveAsFile( string path )
    {
        // Create a series of formatted strings and write them to disk.
        // Each string is a CSV line.
        string[] writeLines = new string[_data.Length];
        
        for( int i = 0; i < _data.Length; ++i )
        {
            string[] convertBuffer = new string[_data[i].Length];
            for( int j = 0; j < _data[i].Length; ++j )
            {
                convertBuffer[j] = _data[i][j];
            }
            
            
            // Cells are joined with the current defaultDelimiter, whatever delimiter was used to
            // load them.
            writeLines[i] += string.Join( defaultDelimiter.ToString(), convertBuffer );

        }
        
        // Requires loaded data. WriteAllLines overwrites the file and ends each row with a
        // newline.
        File.WriteAllLines( path, writeLines );
    }
    
    /// <summary>
    /// Forces Resource based CSVs to dump their cache and reload from disk on next reference.
    /// Call this after you're done working with your data to keep memory usage sane.
    /// </summary>
    public void UnloadData()
    {
        // After this, Get reports uninitialized data until a new load, and there are no rows.
        _data = null;
        _numRows = 0;
        if( _assetRef != null )
        {
            Resources.UnloadAsset( _assetRef );    
        }
    }
    
    /// <summary>
    /// This function generates a pretty formattted table with your CSV data. Call it to see if QuickCSV could
    /// parse your data correctly!
    /// </summary>
    public void DebugData()
    {
        string debugMost = _numRows + " rows in QuickCSV data.\n";
        
        for( int i = 0; i < _numRows; ++i )
        {
            string[] cells = _data[i];
            int numCells = cells.Length;
            
            // Builds one left-aligned, 10-wide slot per cell, e.g. 2 cells give " {0,-10} |
            // {1,-10} |". Longer cells are not cut.
            string tableString = FormatForCols( numCells );

            debugMost += string.Format( tableString + "\n", cells );            
        }
        Debug.Log( debugMost );
    }
    
    private string FormatForCols( int multiplier )
    {
        int cellWidth = 10;
        StringBuilder padder = new StringBuilder();
        for( int i = 0; i < multiplier; ++i )
        {
            padder.Append( " {" + i + ",-" + cellWidth + "} |" );
        }

        return padder.ToString();
    }
    
    private void ReportError( string msg )
    {
        // Only the most recent error is kept.
        _lastError = "QuickCSV Error: " + msg;
        Debug.LogWarning( _lastError );
    }
}
