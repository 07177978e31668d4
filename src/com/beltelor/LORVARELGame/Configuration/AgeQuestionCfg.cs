/*
 * Describes an age question: question and disclaimer texts plus a list of options. Each option
 * pairs its label with exactly one of three outcomes held in a OneOf: NotNow, which says when the
 * question returns and whether submitting is allowed, Never, or Answer carrying a string value.
 * All outcome types compare by value through hand-written Equals, hash codes and operators.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.beltelor.CalroRa.Configuration;
using com.beltelor.CalroRa.Data;
using com.beltelor.CalroRa.Extensions;
using com.beltelor.CalroRa.Functional;
using com.beltelor.CalroRa.Reactive;
using com.beltelor.CalroRa.Utilities;
using UnityEngine;

namespace com.beltelor.LORVARELGame.Configuration {
  public struct AgeQuestionCfg {
    public readonly string questionText, disclaimerText;
    /// <summary>
    /// The constructor stores the list reference it is given, so later changes to that list show
    /// through this struct.
    /// </summary>
    public readonly IList<Opt> options;

    public AgeQuestionCfg(string questionText, string disclaimerText, IList<Opt> options) {
      this.questionText = questionText;
      this.disclaimerText = disclaimerText;
      this.options = options;
    }

    public override string ToString() =>
      $"{nameof(AgeQuestionCfg)}[" +
      $"{nameof(questionText)}: {questionText}, " +
      $"{nameof(disclaimerText)}: {disclaimerText}, " +
      $"{nameof(options)}: {options}]";

    public struct Opt {
      public readonly string text;
      public readonly OneOf<NotNow, Never, Answer> details;

      public Opt(string text, OneOf<NotNow, Never, Answer> details) {
        this.text = text;
        this.details = details;
      }
    }

    public struct NotNow : IEquatable<NotNow> {
      /// <summary>
      /// Left is the NextSession marker and Right an int; equality compares the whole Either
      /// together with allowSubmit.
      /// </summary>
      public readonly Either<NextSession, int> nextShowAfter;
      public readonly bool allowSubmit;

      public bool Equals(NotNow other) {
        return nextShowAfter == other.nextShowAfter && allowSubmit == other.allowSubmit;
      }

      public override bool Equals(object obj) {
        // The is-check rejects null and other types before unboxing.
        return obj is NotNow && Equals((NotNow) obj);
      }

      public override int GetHashCode() {
        unchecked {
          // unchecked lets the multiply by 397 wrap on overflow instead of throwing; allowSubmit
          // then flips the low bits, e.g. true contributes 1.
          return (nextShowAfter.GetHashCode() * 397) ^ allowSubmit.GetHashCode();
        }
      }

      public static bool operator ==(NotNow left, NotNow right) {
        return left.Equals(right);
      }

      public static bool operator !=(NotNow left, NotNow right) {
        return !left.Equals(right);
      }

      public NotNow(Either<NextSession, int> nextShowAfter, bool allowSubmit) {
        this.nextShowAfter = nextShowAfter;
        this.allowSubmit = allowSubmit;
      }

      public struct NextSession : IEquatable<NextSession> {
        /// <summary>
        /// A field-less marker: every NextSession equals every other, and the hash is a fixed
        /// string's hash, so all instances hash alike.
        /// </summary>
        public bool Equals(NextSession other) { return true; }

        public override bool Equals(object obj) {
          return obj is NextSession && Equals((NextSession) obj);
        }

        public override int GetHashCode() { return "NextSession".GetHashCode(); }

        public static bool operator ==(NextSession left, NextSession right) {
          return left.Equals(right);
        }

        public static bool operator !=(NextSession left, NextSession right) {
          return !left.Equals(right);
        }
      }
    }

    public struct Never : IEquatable<Never> {
      /// <summary>
      /// Like NextSession, a marker whose instances are all equal.
      /// </summary>
      public bool Equals(Never other) { return true; }

      public override bool Equals(object obj) {
        return obj is Never && Equals((Never) obj);
      }

      public override int GetHashCode() { return "Never".GetHashCode(); }

      public static bool operator ==(Never left, Never right) {
        return left.Equals(right);
      }

      public static bool operator !=(Never left, Never right) {
        return !left.Equals(right);
      }
    }

    public struct Answer : IEquatable<Answer> {
      public readonly string value;

      public bool Equals(Answer other) {
        // Static string.Equals compares ordinally and treats two nulls as equal; GetHashCode maps
        // null to 0 to stay consistent.
        return string.Equals(value, other.value);
      }

      public override bool Equals(object obj) {
        return obj is Answer && Equals((Answer) obj);
      }

      public override int GetHashCode() {
        return value != null ? value.GetHashCode() : 0;
      }

      public static bool operator ==(Answer left, Answer right) {
        return left.Equals(right);
      }

      public static bool operator !=(Answer left, Answer right) {
        return !left.Equals(right);
      }

      public Answer(string value) { this.value = value; }
    }
  }
}
