/*
 * Wraps Model's callback-based calls so that tests can block on them. Each wrapper starts the
 * call, waits up to 20 seconds on a ManualResetEventSlim that the callback sets, and returns what
 * the callback delivered. Reset gives the singleton Model empty NAS and link pools, so each test
 * starts with no registrations and no history.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using LanveZa;
using LanveZa.InfoPool;
using Xunit;

namespace LanveZaTests
{
    // Model's async void jobs, waited for through their callbacks.
    static class ModelCalls
    {
        public static void Reset()
        {
            Model.GetInstance.nasPool = new NASPool();
            Model.GetInstance.sharedLinkPool = new SharedLinkPool();
        }

        public static Tuple<Model.ModelResult, string> Register(string host, string folder, string user, string password)
        {
            Tuple<Model.ModelResult, string> outcome = null;
            using (var done = new ManualResetEventSlim())
            {
                Model.RegisterNAS(host, folder, user, password, (state, text) => { outcome = Tuple.Create(state, text); done.Set(); });
                // A timeout fails the test instead of returning a null outcome.
                Assert.True(done.Wait(20000), "RegisterNAS gave no answer");
            }
            return outcome;
        }

        // Every message, Progress first, up to the final one.
        public static List<Tuple<Model.ModelResult, string>> CreateSharedLink(string filePath)
        {
            var messages = new List<Tuple<Model.ModelResult, string>>();
            using (var done = new ManualResetEventSlim())
            {
                Model.CreateSharedLink(filePath, (path, state, text) =>
                {
                    // The lock guards the list in case callbacks arrive on different threads.
                    lock (messages) { messages.Add(Tuple.Create(state, text)); }
                    // Only a state other than Progress counts as the final answer and releases the
                    // wait.
                    if (state != Model.ModelResult.Progress) done.Set();
                });
                Assert.True(done.Wait(20000), "CreateSharedLink gave no final answer");
            }
            return messages;
        }
    }
}
