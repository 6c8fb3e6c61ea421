/*
 * Declares a component that adds nothing to BaseObjectScript.
 */
using UnityEngine;

public class StoreKitEventListener_DR : BaseObjectScript
{
	
}
