/*
 * A settings object that can be reset and saved.
 */
namespace AlvaLix.Setting
{
    public interface ISetting
    {
        void Reset();

        void Save();
    }
}
