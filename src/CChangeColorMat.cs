/*
 * Fades a material's color from its colour when the action runs to an end colour.
 */
using UnityEngine;

public class CChangeColorMat : CAction
{
	private Material mMaterial;
	private Vector4 mvStartColor;
	private Vector4 mvEndColor;

	public void actionWith(Material pMaterial, Color pEndColor, float pDuration)
	{
		mMaterial = pMaterial;
		mvEndColor = pEndColor;
		_duration = pDuration;
	}

	public override void runAction ()
	{
		mvStartColor = mMaterial.color;
		base.runAction();
	}

	public override void setCompletion (float completion)
	{
		mMaterial.color = mvStartColor + (mvEndColor - mvStartColor) * completion;
	}
}
