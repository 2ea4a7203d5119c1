using System;
using GameLogic;

namespace Utils {
	/// <summary>
	/// One shared instance of each fixed set, and the list of all bonus types.
	/// </summary>
	public static class SetInfoHelper {
		public static readonly DataBaseLib.BonusType[] BonusType = Enum.GetValues<DataBaseLib.BonusType>();
		public static readonly HelpPageSet HelpPageSet = new HelpPageSet();
		public static readonly LevelColorSlot LevelColorSlot = new LevelColorSlot();
		public static readonly PaletteSlot PaletteSlot = new PaletteSlot();
		public static readonly ProfileSet ProfileSet = new ProfileSet();
		public static readonly SublevelSet SublevelSet = new SublevelSet();
	}
}
