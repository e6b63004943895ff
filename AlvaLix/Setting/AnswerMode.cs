/*
 * How incoming calls are answered.
 */
namespace AlvaLix.Setting
{
    public enum AnswerMode
    {
        /// <summary>
        /// Default is 0, so default(AnswerMode) is Default.
        /// </summary>
        Default = 0,
        AutoAnswer = 1,
        NotDisturb = 2
    }
}
