namespace PrideLor.Client.Common
{
	public enum PetCloth_Type : int
	{
		/// <summary>
		/// Begin (-1) and MaxNumber (21) bracket the slots. The real slots are 0 to 20, which makes
		/// 21 entries; the int base allows the -1.
		/// </summary>
		Begin = -1,//开始
		Hair = 0,//毛发
		Face = 1,//脸
		Body = 2,//身体
		Gloves = 3,//手套
		Leg = 4,//腿
		Cap = 5,//帽子
		Facial_Content = 6,//脸上装饰
		Shoulders = 7,//肩膀
		Wing = 8,//翅膀
		LeftHand = 9,//左手
		RightHand = 10,//右手
		Wrist = 11,//手腕
		Hip = 12,//屁股
		Socks = 13,//袜子
		Feet = 14,//脚
		Skin = 15,//皮肤
		Transform = 16,//变身
		Suit = 17,//头套
		DefaultBody = 18,//默认身体装备 
		LeftEar = 19,//左耳装备(猫耳)
		RightEar = 20,//右耳装备(猫耳)
		MaxNumber = 21,//最大数量	
	}
}
