using System;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace VALREREL.ZenneLor.Tests
{
    /// <summary>
    /// An implementation of interface T whose every call is answered by the given function of the
    /// member's name and arguments.
    /// </summary>
    public class Fake<T> : RealProxy
    {
        private readonly Func<string, object[], object> _Answer;

        public Fake(Func<string, object[], object> answer) : base(typeof(T))
        {
            _Answer = answer;
        }

        public T Instance
        {
            get { return (T)GetTransparentProxy(); }
        }

        public override IMessage Invoke(IMessage msg)
        {
            IMethodCallMessage call = (IMethodCallMessage)msg;
            return new ReturnMessage(_Answer(call.MethodName, call.Args), null, 0, call.LogicalCallContext, call);
        }
    }
}
