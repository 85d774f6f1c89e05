using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 菜单工具
/// </summary>
public class MenuTool
{
	public MenuTool ()
	{
	}
}
