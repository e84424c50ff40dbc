using UnityEngine;
using Xunit;

public class GameTests
{
	[Fact]
	public void PoolHandsBackAnInactiveCopyAndMakesANewOneOnlyWhenAllAreInUse()
	{
		new GameObject("ObjectPool").AddComponent<ObjectPool>();
		Engine.Frame();
		GameObject prefab = new GameObject("Square");
		prefab.SetActive(false);
		GameObject first = ObjectPool.current.GetObject(prefab);
		Assert.Equal("Square(Clone)", first.name);
		Assert.Same(first, ObjectPool.current.GetObject(prefab));
		first.SetActive(true);
		GameObject second = ObjectPool.current.GetObject(prefab);
		Assert.NotSame(first, second);
		Assert.False(second.activeSelf);
		second.SetActive(true);
		first.SetActive(false);
		Assert.Same(first, ObjectPool.current.GetObject(prefab));
	}
}
