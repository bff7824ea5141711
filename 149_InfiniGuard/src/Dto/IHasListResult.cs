/*
 * Lets paged list responses report their size and merge later pages.
 */
namespace InfiniGuard.Dto
{
    public interface IHasListResult
    {
        int GetItemCount();
        void AppendFrom(IHasListResult other);
    }
}
