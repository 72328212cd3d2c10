/*
 * Moves input focus through tabList in order on each Tab press, going backward while either Shift
 * key is held and wrapping at both ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TabCycle : MonoBehaviour
{	
	public List<UIInput> tabList = new List<UIInput>();
	
	/// <summary>
	/// This index starts at 0, so the first Tab selects the second entry; it follows only Tab
	/// presses, not focus changed some other way.
	/// </summary>
	private int _currentIndex = 0;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown(KeyCode.Tab) == true)
        {
			if(Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
			{
				Previous();
			}else
			{
				Next();
			}			
        }
	}
		
	void Previous()
	{
		_currentIndex--;
		if(_currentIndex < 0)
		{
			// With three inputs, index 0 steps to -1 and wraps to 2.
			_currentIndex = tabList.Count - 1;
		}
		
		UIInput.selection = tabList[_currentIndex];
	}
		
	void Next()
	{		
		_currentIndex++;
		if(_currentIndex >= tabList.Count)
		{
			_currentIndex = 0;
		}
		
		UIInput.selection = tabList[_currentIndex];
	}
}
