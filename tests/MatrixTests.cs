using GARRITIX;
using UnityEngine;
using Xunit;

public class MatrixTests
{
	[Fact]
	public void ScaleIsTheLengthOfTheColumnsAndTheDeterminantKeepsItsSign ()
	{
		// A quarter turn about z, scaled (2, 3, 1): the scale is read from the columns, not the rows.
		Matrix4x4 turned = new Matrix4x4 { m01 = -3, m10 = 2, m22 = 1, m33 = 1 };
		Assert.Equal (new Vector3 (2, 3, 1), turned.GetScale ());
		Assert.Equal (6f, turned.GetDeterminant ());

		Matrix4x4 mirrored = new Matrix4x4 { m00 = -2, m11 = 3, m22 = 4, m33 = 1 };
		Assert.Equal (-24f, mirrored.GetDeterminant ());
	}
}
