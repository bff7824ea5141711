/*
 * Declares the callback IBcIdListData.Each takes, which receives one id and returns an object.
 */
namespace AlvaNix.Common
{
	public delegate object TIdHandler (int nId);
}
