/*
 * Holds the ordered list of Pas entries that make up one dance and saves it to a text file or
 * loads it from one. The list is stored as an array that AddPas and RemovePas replace on each
 * change. Both Serialize overloads share one line format, so the reader and writer must change
 * together.
 */
using UnityEngine;
using System;
using System.IO;
using PrideLor.Client.Common;

public class DanceData  
{
	Pas[] m_Pases;
	public 
	static string defaultname
	{
		get
		{
			return "New Data";
		}

	}
	bool m_bIsOpen;
	public
	bool IsOpen
	{
		get
		{
			return m_bIsOpen;
		}
	}
	string m_DataName;
	public 
	string DataName
	{
		get
		{
			return m_DataName;
		}
		set
		{
			m_DataName = value;
		}
	}
	
	public
	Pas[] Pases
	{
		get
		{
			return m_Pases;
		}
		set
		{
			m_Pases = value;
		}
	}
	
	public DanceData()
	{
		m_DataName = defaultname;
	}
	
	public
	void AddPas(Pas pas)
	{
		// A null array is treated as empty. For example, two entries are copied into a new array
		// of three, and the new Pas goes at index 2.
		Pas[] npases = m_Pases ;
		int count = 0;
		if(npases != null)
		{
			count = npases.Length;
		}
		m_Pases = new Pas[count + 1];
		if(npases != null)
		{
			npases.CopyTo(m_Pases,0);
		}
		m_Pases[count] = pas;
	}

	public
	void RemovePas(Pas pas)
	{
		if(pas == null)
		{
			return;
		}
		// Entries are compared by reference, and the new array is one shorter than the old one.
		// The editor adds a clone each time, so two entries with the same name are still distinct
		// objects.
		Pas[] npases = Pases;
		int count = npases.Length - 1;
		m_Pases = new Pas[count];
		int index=0;
		foreach(Pas p in npases)
		{
			if(p != pas)
			{
				m_Pases[index] = p;
				index++;
			}
		}
	}
	
	public
	void WriteDataToFile(string pathName)
	{
		StreamWriter sw = new StreamWriter(pathName,false,CommonFunc.GetCharsetEncoding());
		if(sw != null)
		{		
			Serialize(sw);
			sw.Flush();
		    sw.Close();
		}
	}
	
	public
	void ReadDataFromFile(string pathName)
	{
		StreamReader sr = new StreamReader(pathName,CommonFunc.GetCharsetEncoding());
		if(sr != null)
		{
			Serialize(sr);		
			sr.Close();
		}

	}
	
	public 
	static 
	DanceData CreateNew()
	{
		DanceData dd = new DanceData();
		dd.m_bIsOpen = false;
		return dd;
	}
	
	public
	static
	DanceData OpenFile(string pathName)
	{
		DanceData dd = new DanceData();
		dd.ReadDataFromFile(pathName);		
		return dd;
	}
	
	public
	void Serialize(StreamReader s)
	{
		// The file layout is "Count:N", a blank line, and then one Pas block followed by a blank
		// line for each entry. For example, two entries give Count:2, blank, name:A, Speed:1,
		// blank, name:B, Speed:0.5, blank.
		string str = s.ReadLine();
        string pre = null;
        string dis = null;
        StringHelp.DepartString(str, ref pre, ref dis,":");
        int count = Convert.ToInt32(dis);
        s.ReadLine();	
		m_Pases = new Pas[count];
		for(int i=0;i<count;i++)
		{
			Pas ps = new Pas();
			ps.Serialize(s);
			m_Pases[i] = ps;
			s.ReadLine();
		}
	}
	
	public
	void Serialize(StreamWriter s)
	{		
		// A null m_Pases is written as an empty list. The line order must match the reader above.
		string count = "Count:" + (m_Pases == null ? 0 : m_Pases.Length);
		s.WriteLine(count);
		s.WriteLine(string.Empty);	
		if(m_Pases == null)
		{
			return;
		}
		foreach(Pas ps in m_Pases)
		{
			ps.Serialize(s);
			s.WriteLine(string.Empty);
		}
	}
}
