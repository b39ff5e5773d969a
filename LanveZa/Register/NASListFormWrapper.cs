/*
 * Derives from SingletonForm over NASListForm, which itself inherits this wrapper.
 */
namespace LanveZa.Register
{
    public class NASListFormWrapper : SingletonForm<NASListForm>
    {
        public NASListFormWrapper()
        {
        }
    }
}
