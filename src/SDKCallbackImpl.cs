/// <summary>
/// SDK 回调
/// </summary>
public class SDKCallbackImpl : IGMGSDKCallback
{
}
