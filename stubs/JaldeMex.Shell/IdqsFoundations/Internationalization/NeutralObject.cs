// Stand-in for the maker's frameworks: NeutralObject, a value shown the same in every language.
namespace JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization
{
    public class NeutralObject<T>
    {
        public NeutralObject(T value)
        {
            Value = value;
        }

        public T Value { get; }
    }
}
