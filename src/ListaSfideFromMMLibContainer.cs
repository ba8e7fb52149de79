/*
 * Wrappers that carry challenge replies under a Success field: a list of challenges, a single
 * challenge in two same-shaped wrappers, or a string payload. Each constructor sets a non-null
 * empty default.
 */
using UnityEngine;
using IxdeVik;


internal class ListaSfideFromMMLibContainer{
	public ListaSfideFromMMLib[] Success;
	public ListaSfideFromMMLibContainer(){
		Success = new ListaSfideFromMMLib[0];
	}
}

internal class ListaSfideFromMMLibContainerSingle{
	public ListaSfideFromMMLib Success;
	public ListaSfideFromMMLibContainerSingle(){
		this.Success = new ListaSfideFromMMLib();
	}
}

internal class ListaSfideFromMMLibContainerCompressed{
	public string Success;
	
	public ListaSfideFromMMLibContainerCompressed(){
		this.Success = string.Empty;
	}
}

internal class SfidaFromMMLibContainer{
	public ListaSfideFromMMLib Success;
	
	public SfidaFromMMLibContainer(){
		this.Success = new ListaSfideFromMMLib();
	}
}
