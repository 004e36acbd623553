// order matters: Red is illustration 0-2, Blue 3-5 (UI_InGame.Co_SpecialIllust)
public enum CharacterModelColor
{
	ModelColor_Red,
	ModelColor_Blue
}
