/*
 * Pairs a factory product with its widget state; holds no behaviour.
 */
using UnityEngine;
using QuavaRix;

public class FactoryProductInfo
{
	public FactoryProduct product;
	public FactoryWidget.E_PRODUCT_STATE state;
	
	public FactoryProductInfo ()
	{
	}
}
