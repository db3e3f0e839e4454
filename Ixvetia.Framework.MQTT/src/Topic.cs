/*
 * Builds MQTT topic strings for reply paths, single-level wildcards and per-request correlation by
 * appending or inserting fixed segments.
 */
using System;

namespace Ixvetia.Framework.MQTT
{
    public static class Topic
    {
        public static String InsertReply(String topic)
        {
            // Inserts before the last slash, so "a/b/c" becomes "a/b/reply/c"; a topic with no
            // slash makes LastIndexOf return -1 and Insert throw.
            var value = topic.Insert(topic.LastIndexOf("/"), "/reply");
            return value;
        }

        public static String AddReply(String topic)
        {
            return $"{topic}/reply";
        }

        public static String AddSingleLevel(this String topic)
        {
            return $"{topic}/+";
        }

        public static String AddRetryAndSingleLevel(this String topic)
        {
            return $"{topic}/reply/+";
        }

        public static String AddCorrelationId(String topic)
        {
            return $"{topic}/{Guid.NewGuid()}";
        }
    }
}
