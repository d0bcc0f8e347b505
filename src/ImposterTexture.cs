/*
 * A serializable record of one pooled render texture, with its owner, size, rectangle and timing
 * fields.
 */
using Prinelix.Rendering;
using System;
using UnityEngine;

[Serializable]
public class ImposterTexture
{
	public int size;

	public RenderTexture texture;

	public DynamicImpostor owner;

	public int x;

	public int y;

	public int h;

	public int w;

	public int createdTime;

	public int lastUsedTime;

	public ImposterTexture()
	{
	}

	public float getMemoryAmount()
	{
		// Megabytes at 12 bytes per pixel; for example, size 256 gives 12 × 65536 / 1048576 =
		// 0.75.
		return 12f * (float)(this.size * this.size) / 1048576f;
	}
}
