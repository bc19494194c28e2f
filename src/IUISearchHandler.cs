/*
 * Contract for searching items by name or by filter category plus an attribute byte.
 */
using System;
using System.Collections.Generic;

public interface IUISearchHandler
{
	void OnSearchName(String itemName);
	void OnSearchAttribute(EItemSearchFilter filter, byte nAttr);
	List<EItemSearchFilter> GetFilterList();
}
