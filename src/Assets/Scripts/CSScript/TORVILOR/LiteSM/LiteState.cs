/*
 * Holds one state of a LiteSM: its name, the machine that owns it, and the enter, update and exit
 * handlers. LiteSM.Update calls these with the state itself as the argument.
 */
namespace TORVILOR
{
    public delegate void LiteStateHandler(LiteState state);

    /// <summary>
    /// 状态机(LiteSM)中的一个状态: 名字, 进入/每帧/退出时的处理
    /// </summary>
    public class LiteState
    {
        public string Name { get; private set; }

        /// <summary>
        /// 所在的状态机, 处理函数里用它切换状态
        /// </summary>
        public LiteSM Performer { get; private set; }

        /// <summary>
        /// These are public fields, so handlers can be replaced after Add; LiteSM checks each one
        /// for null before calling it.
        /// </summary>
        public LiteStateHandler OnEnter;
        public LiteStateHandler OnUpdate;
        public LiteStateHandler OnExit;

        public LiteState(LiteSM performer, string name, LiteStateHandler enter, LiteStateHandler update, LiteStateHandler exit)
        {
            Performer = performer;
            Name = name;
            OnEnter = enter;
            OnUpdate = update;
            OnExit = exit;
        }
    }
}
