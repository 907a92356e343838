using System.Collections.Generic;

namespace TMPro
{
    /// <summary>
    /// FastAction is a class that holds prioritized actions.
    /// </summary>  
    public class FastAction
    {
        /// <summary>
        /// delegates keeps call order; lookup maps each delegate to its node, so Remove and the
        /// duplicate check need no list scan.
        /// </summary>
        private LinkedList<System.Action> delegates = new LinkedList<System.Action>();
        private Dictionary<System.Action, LinkedListNode<System.Action>> lookup = new Dictionary<System.Action, LinkedListNode<System.Action>>();

        /// <summary>
        /// Add a listener to the action.
        /// The listener will be added to the end with a lower priority than all exiting listeners.
        /// </summary>
        /// <param name="rhs">The function to be added that takes no arguments</param>
        public void Add(System.Action rhs)
        {
            // Delegate equality compares target and method, so the same instance method added
            // twice is kept once; a null rhs throws from the dictionary.
            if (this.lookup.ContainsKey(rhs))
            {
                // Duplicate entries are not allowed. Skip.
                return;
            }

            this.lookup[rhs] = this.delegates.AddLast(rhs);
        }

        /// <summary>
        /// Remove a listener to the action.
        /// </summary>
        /// <param name="rhs">The function to be removed that takes no arguments</param>
        public void Remove(System.Action rhs)
        {
            LinkedListNode<System.Action> node;
            // Unknown or already removed listeners are ignored.
            if (this.lookup.TryGetValue(rhs, out node))
            {
                this.lookup.Remove(rhs);
                this.delegates.Remove(node);
            }

        }

        public void Call()
        {
            // Next is read after each call, so listeners added during Call also run this time. A
            // listener that removes its own node ends the walk, since a removed node's Next is
            // null. A throwing listener stops the rest.
            var current = this.delegates.First;
            while (current != null)
            {
                current.Value();
                current = current.Next;
            }
        }
    }


    /// <summary>
    /// Variation of FastAction with 1 argument.
    /// </summary>
    /// <typeparam name="A">Argument type</typeparam>
    public class FastAction<A>
    {
        /// <summary>
        /// Same structure and rules as FastAction: an ordered list plus a node lookup, with
        /// duplicates kept once.
        /// </summary>
        private LinkedList<System.Action<A>> delegates = new LinkedList<System.Action<A>>();
        private Dictionary<System.Action<A>, LinkedListNode<System.Action<A>>> lookup = new Dictionary<System.Action<A>, LinkedListNode<System.Action<A>>>();

        /// <summary>
        /// Add a listener to the action.
        /// The listener will be added to the end with a lower priority than all exiting listeners.
        /// </summary>
        /// <param name="rhs">The function to be added whose only arugment is type A</param>
        public void Add(System.Action<A> rhs)
        {
            if (this.lookup.ContainsKey(rhs))
            {
                // Duplicate entries are not allowed. Skip.
                return;
            }

            this.lookup[rhs] = this.delegates.AddLast(rhs);
        }

        /// <summary>
        /// Remove a listener from the action.
        /// </summary>
        /// <param name="rhs">The function to be removed whose only arugment is type A</param>
        public void Remove(System.Action<A> rhs)
        {
            LinkedListNode<System.Action<A>> node;
            if (this.lookup.TryGetValue(rhs, out node))
            {
                this.lookup.Remove(rhs);
                this.delegates.Remove(node);
            }
        }

        public void Call(A a)
        {
            // Same walk as FastAction.Call: additions during the call run, a self-removal ends it,
            // and an exception skips later listeners.
            var current = this.delegates.First;
            while (current != null)
            {
                current.Value(a);
                current = current.Next;
            }
        }
    }


    /// <summary>
    /// Variation of FastAction with 2 arguments.
    /// </summary>
    /// <typeparam name="A">Argument 1 type</typeparam>
    /// <typeparam name="B">Argument 2 type</typeparam>
    public class FastAction<A, B>
    {
        /// <summary>
        /// Same structure and rules as FastAction: an ordered list plus a node lookup, with
        /// duplicates kept once.
        /// </summary>
        private LinkedList<System.Action<A, B>> delegates = new LinkedList<System.Action<A, B>>();
        private Dictionary<System.Action<A, B>, LinkedListNode<System.Action<A, B>>> lookup = new Dictionary<System.Action<A, B>, LinkedListNode<System.Action<A, B>>>();

        /// <summary>
        /// Add a listener to the action.
        /// The listener will be added to the end with a lower priority than all exiting listeners.
        /// </summary>
        /// <param name="rhs">The function to be added whose only two arugments are type A and type B</param>
        public void Add(System.Action<A, B> rhs)
        {
            if (this.lookup.ContainsKey(rhs))
            {
                // Duplicate entries are not allowed. Skip.
                return;
            }

            this.lookup[rhs] = this.delegates.AddLast(rhs);
        }

        /// <summary>
        /// Remove a listener from the action.
        /// </summary>
        /// <param name="rhs">The function to be removed whose only two arugments are type A and type B</param>
        public void Remove(System.Action<A, B> rhs)
        {
            LinkedListNode<System.Action<A, B>> node;
            if (this.lookup.TryGetValue(rhs, out node))
            {
                this.lookup.Remove(rhs);
                this.delegates.Remove(node);
            }
        }

        public void Call(A a, B b)
        {
            // Same walk as FastAction.Call: additions during the call run, a self-removal ends it,
            // and an exception skips later listeners.
            var current = this.delegates.First;
            while (current != null)
            {
                current.Value(a, b);
                current = current.Next;
            }
        }
    }


    /// <summary>
    /// Variation of FastAction with 3 arguments.
    /// </summary>
    /// <typeparam name="A">Argument 1 type</typeparam>
    /// <typeparam name="B">Argument 2 type</typeparam>
    /// <typeparam name="C">Argument 3 type</typeparam>
    public class FastAction<A, B, C>
    {
        /// <summary>
        /// Same structure and rules as FastAction: an ordered list plus a node lookup, with
        /// duplicates kept once.
        /// </summary>
        private LinkedList<System.Action<A, B, C>> delegates = new LinkedList<System.Action<A, B, C>>();
        private Dictionary<System.Action<A, B, C>, LinkedListNode<System.Action<A, B, C>>> lookup = new Dictionary<System.Action<A, B, C>, LinkedListNode<System.Action<A, B, C>>>();

        /// <summary>
        /// Add a listener to the action.
        /// The listener will be added to the end with a lower priority than all exiting listeners.
        /// </summary>
        /// <param name="rhs">The function to be added whose only three arugments are type A, type B and type C</param>
        public void Add(System.Action<A, B, C> rhs)
        {
            if (this.lookup.ContainsKey(rhs))
            {
                // Duplicate entries are not allowed. Skip.
                return;
            }

            this.lookup[rhs] = this.delegates.AddLast(rhs);
        }

        /// <summary>
        /// Remove a listener from the action.
        /// </summary>
        /// <param name="rhs">The function to be removed whose only three arugments are type A, type B and type C</param>
        public void Remove(System.Action<A, B, C> rhs)
        {
            LinkedListNode<System.Action<A, B, C>> node;
            if (this.lookup.TryGetValue(rhs, out node))
            {
                this.lookup.Remove(rhs);
                this.delegates.Remove(node);
            }
        }

        public void Call(A a, B b, C c)
        {
            // Same walk as FastAction.Call: additions during the call run, a self-removal ends it,
            // and an exception skips later listeners.
            var current = this.delegates.First;
            while (current != null)
            {
                current.Value(a, b, c);
                current = current.Next;
            }
        }
    }
}
