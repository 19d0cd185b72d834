/// <summary>
/// Fixed numeric platform codes; 11 is skipped, so the values are not contiguous.
/// </summary>
public enum Platform
{
	SINA = 0,
	WEIXIN = 1,
	WEIXIN_CIRCLE = 2,
	QQ = 3,
	QZONE = 4,
	RENREN = 5,
	DOUBAN = 6, // 豆瓣 
	LAIWANG = 7,
	LAIWANG_CIRCLE = 8,
	YIXIN = 9,
	YIXIN_CIRCLE = 10,
	TWITTER=12,
	INSTAGRAM=13,
	SMS=14,
	EMAIL=15,
	TENCENT_WEIBO = 16
}
