/*
 * Marks a service operation parameter as optional during metadata export.
 */
using System;

[AttributeUsage(AttributeTargets.Parameter)]
public class OptionalAttribute : Attribute
{}
