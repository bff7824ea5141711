/*
 * Simple data holder pairing an integer Id with a Name.
 */
namespace JalveVo
{
    public class Customer
    {
        public Customer()
        {
        }

        public int Id { get; set; }
        public string Name { get; set; }
    }
}
