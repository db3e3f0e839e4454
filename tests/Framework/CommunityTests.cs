/*
 * Tests community messaging over the broker. An Operator actor queues every control message it
 * receives and asks members through AskToActors, blocking until the replies arrive. An EchoMember
 * answers each question with "echo " followed by the question's payload. In each test the operator
 * starts before the member so that the member's Introduce message is seen, then joins the member
 * by uuid and asks it questions. Stop runs in finally for both sides.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Ixvetia.Framework.Communities;
using Ixvetia.Framework.Communities.Diagnostic;
using Ixvetia.Framework.Communities.Diagnostic.Reports;
using Ixvetia.Framework.Communities.Diagnostic.Reports.Disk;
using Ixvetia.Framework.Communities.Diagnostic.Reports.Identity;
using Ixvetia.Framework.Communities.Diagnostic.Strategies;
using Ixvetia.Framework.Communities.Mqtt;
using Xunit;

namespace Rennetix.Tests.Framework
{
    /// <summary>Community members and an operator that joins them and asks them, over the broker on 127.0.0.1:1883.</summary>
    public class CommunityTests
    {
        /// <summary>The asking side of a community, as a diagnostic tool is.</summary>
        private class Operator : CommunityActor
        {
            /// <summary>
            /// Filled by HandleControlMessage and drained by SawIntroduce.
            /// </summary>
            public readonly BlockingCollection<CommunityControlMessageDto> Controls = new BlockingCollection<CommunityControlMessageDto>();

            public Operator(string community) : base(community) { }

            /// <summary>
            /// Tests send Join with the member's uuid after seeing its Introduce and before asking
            /// it.
            /// </summary>
            public void Join(string uuid) => SayToControl(CommunityControlMessageType.Join, new[] { uuid });

            /// <summary>
            /// Each question gets a new session id, and .Result blocks until AskToActors completes
            /// with the replies; the list is empty when the member is gone.
            /// </summary>
            public List<CommunityActorsMessageDto> Ask(object payload, string uuid) =>
                AskToActors(payload, Guid.NewGuid().ToString(), 1, new[] { uuid }).Result;

            /// <summary>
            /// Takes control messages in turn and throws away those from other senders or of other
            /// types; it gives up only once 10 seconds pass with nothing new, so a steady stream of
            /// other messages stretches the wait.
            /// </summary>
            public bool SawIntroduce(string uuid)
            {
                CommunityControlMessageDto control;
                while (Controls.TryTake(out control, TimeSpan.FromSeconds(10)))
                {
                    if (control.Sender == uuid && control.Control == CommunityControlMessageType.Introduce) return true;
                }
                return false;
            }

            /// <summary>
            /// The operator watches no heartbeats and has none watching it.
            /// </summary>
            protected override string[] GetWatchedHeartbeats() => new string[0];
            protected override string[] GetHeartbeatsWatchers() => new string[0];
            protected override void HandleControlMessage(CommunityControlMessageDto message) => Controls.Add(message);
            /// <summary>
            /// Replies reach the operator as the result of AskToActors, not through this handler.
            /// </summary>
            protected override void HandleActorMessage(CommunityActorsMessageDto message) { }
        }

        /// <summary>A member that answers every question with what it was asked.</summary>
        private class EchoMember : CommunityMember
        {
            public EchoMember(string community) : base(community) { }

            protected override void HandleOperatorMessage(CommunityActorsMessageDto message) { }

            /// <summary>
            /// The reply goes back in the question's session to its sender only.
            /// </summary>
            protected override void HandleOperatorQuestion(CommunityActorsMessageDto question, string session) =>
                ReplyToActors("echo " + question.Payload, session, new[] { question.Sender });
        }

        [Fact]
        public void AMembersStartAndStopAreSeenByAnOperator()
        {
            // A unique community name keeps this test's messages apart from other runs on the same
            // broker.
            string community = "test-" + Guid.NewGuid().ToString("N");
            var op = new Operator(community);
            var member = new EchoMember(community);
            // Started before the member so that the member's Introduce is caught.
            op.Start();
            try
            {
                member.Start();
                Assert.True(op.SawIntroduce(member.Uuid), "the member did not introduce itself");

                op.Join(member.Uuid);
                var replies = op.Ask("ping", member.Uuid);
                Assert.Equal(member.Uuid, Assert.Single(replies).Sender);
                Assert.Equal("echo ping", replies[0].Payload);

                // Once the member stops, the question gets no replies and the list comes back
                // empty.
                member.Stop();
                Assert.Empty(op.Ask("ping", member.Uuid));
            }
            finally
            {
                member.Stop();
                op.Stop();
            }
        }

        [Fact]
        public void ADiagnosticMemberAnswersIdentityAndDiskReports()
        {
            var assembly = typeof(DiagnosticCommunityMember).Assembly;
            // The diagnostic member is reached on the "diagnostic" community.
            var op = new Operator("diagnostic");
            // The identity report is built from this assembly's version and the name
            // "test-service", as the asserts below check.
            var member = new DiagnosticCommunityMember(new DefaultDiagnosticCommunityMemberStrategy(assembly, "test-service"));
            op.Start();
            try
            {
                member.Start();
                Assert.True(op.SawIntroduce(member.Uuid), "the member did not introduce itself");
                op.Join(member.Uuid);

                // The question payload is a report type, and the reply's payload is the matching
                // report object.
                var identity = Assert.IsType<DiagnosticIdentityReport>(Assert.Single(op.Ask(DiagnosticReportType.Identity, member.Uuid)).Payload);
                Assert.True(identity.Available);
                Assert.Equal("test-service", identity.Report.Identity.Name);
                Assert.Equal(assembly.GetName().Version.ToString(), identity.Report.Identity.Version);

                var disk = Assert.IsType<DiagnosticDiskReport>(Assert.Single(op.Ask(DiagnosticReportType.Disk, member.Uuid)).Payload);
                Assert.True(disk.Available);
                Assert.NotNull(disk.Report.Disks);
            }
            finally
            {
                member.Stop();
                op.Stop();
            }
        }
    }
}
