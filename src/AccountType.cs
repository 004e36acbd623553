/// <summary>
/// Login account kinds; Account_Manager.Login goes ahead only for AccountType_GPGS.
/// </summary>
public enum AccountType
{
	AccountType_None,
	AccountType_GPGS
}
